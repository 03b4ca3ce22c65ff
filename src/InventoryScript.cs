using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's inventory (location 1).
/// </summary>
public class InventoryScript : MonoBehaviour
{
	public static List<Item> inventory = new List<Item>();

	public static void AddItem(Item item, bool showLabel)
	{
		item.location = 1;
		inventory.Add(item);
		if (showLabel)
			TextScript.ShowTempLabel(item.Name() + " acquired!", 2f);
	}

	/// <summary>
	/// A list row standing for a stack shows its count.
	/// </summary>
	public static void SetItemCount(ListItemScript row, int count)
	{
		row.transform.Find("CountText").GetComponent<Text>().text = "x" + count;
	}
}
