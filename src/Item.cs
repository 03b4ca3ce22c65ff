using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item: equipment, rune, skill gem (type 1000), tablet or alchemy material. The stat values
/// are what the item adds to its wearer, recomputed by SetEquipmentValues.
/// </summary>
[System.Serializable]
public class Item
{
	public enum TYPE
	{
		CONSUMABLE = 600,
		DISABLED = 601
	}

	public string _name = string.Empty;
	public string _prefix = string.Empty;
	public string _suffix = string.Empty;
	public int type;
	public int tier = 1;
	public int rarity;
	public int bonusLevel;
	public int itemLevel;
	public int numSockets;
	// 1 inventory, 5 storage.
	public int location;
	public bool MarkedToKeep;
	public string AttachedSkillGem = string.Empty;
	public bool consumableNotUseable;
	public Color spriteColor;

	public int maxHP, attack, defense, speed, magic;

	static readonly string[] EpicNames = { "Pumpkin Helm", "Pumpkin Shield", "Pumpkin Boots", "Elven Greaves", "Elven Helm", "Elven Chestplate" };
	static readonly string[] LegendaryNames = { "Pumpkin Armor", "Candy Cane" };
	static readonly string[] Materials = { "Iron Ore", "Iron Ingot", "Steel Ingot", "Orichalcum Ingot", "Mithril Ingot", "Ascension Ore", "Ascension Ingot" };

	// Affixes: kind 0 weapon prefix, 1 weapon suffix, 2 armor prefix, 3 armor suffix; the level is
	// the lowest maximum level that may roll it; stat 0 max HP, 1 attack, 2 defense, 3 speed,
	// 4 magic, raised by amount per tier.
	static readonly (string name, int kind, int level, int stat, int amount)[] Affixes = {
		("Sharp", 0, 1, 1, 3), ("Quick", 0, 1, 3, 3), ("Mystic", 0, 3, 4, 4),
		("Brutal", 0, 8, 1, 8), ("Swift", 0, 12, 3, 8), ("Arcane", 0, 20, 4, 12),
		("of Power", 1, 1, 1, 2), ("of Haste", 1, 2, 3, 2), ("of Sorcery", 1, 4, 4, 3),
		("of Slaying", 1, 10, 1, 6), ("of the Wind", 1, 15, 3, 6), ("of the Archmage", 1, 25, 4, 10),
		("Sturdy", 2, 1, 2, 3), ("Hearty", 2, 1, 0, 15), ("Light", 2, 3, 3, 3),
		("Fortified", 2, 10, 2, 8), ("Vital", 2, 15, 0, 40), ("Warded", 2, 25, 4, 8),
		("of Protection", 3, 1, 2, 2), ("of Health", 3, 2, 0, 10), ("of Focus", 3, 4, 4, 3),
		("of the Bulwark", 3, 12, 2, 6), ("of Vigor", 3, 18, 0, 30), ("of Evasion", 3, 25, 3, 6)
	};

	public Item(string name, string prefix, string suffix, Color spriteColor, int type, int itemLevel)
	{
		_name = name;
		_prefix = prefix;
		_suffix = suffix;
		this.spriteColor = spriteColor;
		this.type = type;
		this.itemLevel = itemLevel;
		if (Array.IndexOf(LegendaryNames, name) >= 0)
			rarity = (int)ItemRarity.legendary;
		else if (Array.IndexOf(EpicNames, name) >= 0)
			rarity = (int)ItemRarity.epic;
		else if (prefix != string.Empty || suffix != string.Empty)
			rarity = 1;
		consumableNotUseable = Array.IndexOf(Materials, name) >= 0;
		SetEquipmentValues();
	}

	public string Name()
	{
		string n = _name;
		if (_prefix != string.Empty)
			n = _prefix + " " + n;
		if (_suffix != string.Empty)
			n += " " + _suffix;
		if (bonusLevel > 0)
			n += " +" + bonusLevel;
		return n;
	}

	public Item Copy()
	{
		return (Item)MemberwiseClone();
	}

	public Sprite Image()
	{
		return Resources.Load<Sprite>("Items/" + _name);
	}

	public Color TextColor()
	{
		switch (rarity)
		{
		case 1: return new Color(0.4f, 0.7f, 1f);
		case (int)ItemRarity.epic: return new Color(0.7f, 0.4f, 1f);
		case (int)ItemRarity.legendary: return new Color(1f, 0.6f, 0.1f);
		default: return Color.white;
		}
	}

	public Color SpriteColor()
	{
		return spriteColor;
	}

	/// <summary>
	/// Gold value at a bonus level: grows with item level, the square of the tier and 10% a bonus
	/// level.
	/// </summary>
	public double ValueAtBonus(double bonus)
	{
		return 25.0 * (itemLevel + 1) * tier * tier * Math.Pow(1.1, bonus);
	}

	public IdleNumber Value()
	{
		return new IdleNumber(ValueAtBonus(bonusLevel));
	}

	public bool isEquipment()
	{
		return type == 1 || type == 2 || type == 3 || type == 4 || type == 9;
	}

	public void SetEquipmentValues()
	{
		// p grows with item level and tier, and 10% a bonus level.
		int p = (int)((itemLevel + 1) * tier * (1 + 0.1 * bonusLevel));
		int[] s = new int[5];
		switch (type)
		{
		case 1: s[1] = 3 * p; break;
		case 2: s[0] = 10 * p; s[2] = 2 * p; break;
		case 3: s[0] = 5 * p; s[2] = p; break;
		case 4: s[2] = 2 * p; break;
		case 9: s[3] = 2 * p; break;
		case (int)ItemType.rune: s[4] = 2 * p; break;
		}
		foreach (var a in Affixes)
		{
			if (a.name == _prefix && a.kind % 2 == 0 || a.name == _suffix && a.kind % 2 == 1)
				s[a.stat] += a.amount * tier;
		}
		maxHP = s[0];
		attack = s[1];
		defense = s[2];
		speed = s[3];
		magic = s[4];
	}

	/// <summary>
	/// An attached skill gem goes back to the inventory as its own item.
	/// </summary>
	public void RemoveGem()
	{
		if (AttachedSkillGem == string.Empty)
			return;
		InventoryScript.AddItem(new Item(AttachedSkillGem, string.Empty, string.Empty, Color.white, 1000, itemLevel), false);
		AttachedSkillGem = string.Empty;
	}

	public static string RandomWeaponPrefix(int maxLevel) { return RandomAffix(0, maxLevel); }
	public static string RandomWeaponSuffix(int maxLevel) { return RandomAffix(1, maxLevel); }
	public static string RandomArmorPrefix(int maxLevel) { return RandomAffix(2, maxLevel); }
	public static string RandomArmorSuffix(int maxLevel) { return RandomAffix(3, maxLevel); }

	static string RandomAffix(int kind, int maxLevel)
	{
		List<string> names = new List<string>();
		foreach (var a in Affixes)
		{
			if (a.kind == kind && a.level <= maxLevel)
				names.Add(a.name);
		}
		return names[PrimaryData.Rand.Next(names.Count)];
	}
}
