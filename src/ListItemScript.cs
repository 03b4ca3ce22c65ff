using System;
using UnityEngine;

/// <summary>
/// One item row. The screen that builds the row sets its Text and Image; the click acts by
/// location: 1 equips on equipTarget's hero, 4 Enchanter, 6 Jeweler, 9 Manasmith, 11 Alchemist.
/// </summary>
public class ListItemScript : MonoBehaviour
{
	public Item item;
	public int location;
	public HeroPanelScript equipTarget;

	public void SetItem(Item i, int loc)
	{
		item = i;
		location = loc;
	}

	public void Click()
	{
		if (location == 1 && equipTarget != null)
		{
			Equip(equipTarget.hero);
			equipTarget.SetData(equipTarget.hero, equipTarget.heroIndex);
			Saved();
			Destroy(GameObject.Find("ItemListPrefab(Clone)"));
		}
		else if (location == 4)
		{
			if (!Pay(EnchanterScript.enchantCost(item)))
				return;
			EnchanterScript.Enchant(item);
			Changed();
			EnchanterScript.CloseOpen();
		}
		else if (location == 6)
		{
			// Never past the cap; "max" (interval 0) buys the most levels the gold covers.
			int n = Math.Min(JewelerScript.interval == 0 ? (int)JewelerScript.maxUpgradeNumber(item) : JewelerScript.interval, JewelerScript.MaxUpgradeLevel() - item.bonusLevel);
			if (n < 1)
			{
				TextScript.ShowTempLabel("Not enough gold!", 2f);
				return;
			}
			if (!Pay(JewelerScript.intervalCost(item, n)))
				return;
			item.bonusLevel += n;
			Changed();
			JewelerScript.CloseOpen();
		}
		else if (location == 9)
		{
			IdleNumber timeMana = ManasmithScript.TimeManaUpgradeCost(item);
			if (!PrimaryData._timeMana.IsGreaterThanOrEqualTo(timeMana))
			{
				TextScript.ShowTempLabel("Not enough time mana!", 2f);
				return;
			}
			if (!Pay(ManasmithScript.UpgradeCost(item)))
				return;
			PrimaryData._timeMana.SubtractNumber(timeMana);
			item.tier++;
			item.bonusLevel = 0;
			Changed();
			ManasmithScript.CloseOpen();
		}
		else if (location == 11)
		{
			AlchemistScript alchemist = GameObject.Find("AlchemistPrefab(Clone)").transform.GetComponent<AlchemistScript>();
			if (AlchemistScript.CurrentIndex == 1)
				alchemist.i1 = item;
			else if (AlchemistScript.CurrentIndex == 2)
				alchemist.i2 = item;
			else
				alchemist.i3 = item;
			alchemist.FinishSetItem();
		}
	}

	// The item takes its type's slot (runes too, which the Jeweler levels where worn); a worn item
	// there goes back to the inventory.
	void Equip(HeroData h)
	{
		Item old;
		switch (item.type)
		{
		case 1: old = h.weapon; h.weapon = item; break;
		case 2: old = h.armor; h.armor = item; break;
		case 3: old = h.helm; h.helm = item; break;
		case 4: old = h.shield; h.shield = item; break;
		case (int)ItemType.rune: old = h.rune; h.rune = item; break;
		default: old = h.boots; h.boots = item; break;
		}
		InventoryScript.inventory.Remove(item);
		if (old != null)
			InventoryScript.AddItem(old, false);
		h.CalculateStats();
	}

	// Takes the gold, or says it is short and takes nothing.
	static bool Pay(IdleNumber cost)
	{
		if (!PrimaryData._gold.IsGreaterThanOrEqualTo(cost))
		{
			TextScript.ShowTempLabel("Not enough gold!", 2f);
			return false;
		}
		PrimaryData._gold.SubtractNumber(cost);
		return true;
	}

	// The item's stats follow its change, and so do those of a hero wearing it.
	void Changed()
	{
		item.SetEquipmentValues();
		foreach (HeroData h in PrimaryData.AllHeroesList())
		{
			if (h.AllEquipment().Contains(item))
				h.CalculateStats();
		}
		Saved();
	}

	static void Saved()
	{
		TownScript.SetResourceTextGlobal();
		new SaveData().Save();
	}
}
