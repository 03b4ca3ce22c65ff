using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items kept in storage (location 5).
/// </summary>
public class StorageScript : MonoBehaviour
{
	public static List<Item> inventory = new List<Item>();
}
