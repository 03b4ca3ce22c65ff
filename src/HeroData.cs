using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero, beast, undead, machine or dragon: its class, level, training, equipment and stats.
/// Whether it is owned is not stored here: owned heroes are those in a building's Heroes list.
/// </summary>
[System.Serializable]
public class HeroData
{
	public int classNum;
	public string characterName;
	public int Level = 1;
	public int TP;
	public float percentToTP;
	public float secondsToRecover;
	public bool training;
	public Sprite[] sprites = new Sprite[9];

	public Item weapon, armor, helm, shield, boots, rune;

	public int HP, maxHP, attack, defense, speed, magic;

	// Kind: 1 hero (Tavern), 2 beast (Forest), 3 undead (Graveyard), 4 machine (Factory),
	// 5 dragon (Nest). Tier: the building level that brings the class (for dragons, dragons beaten
	// + 1); the seasonal classes (tier 99) only come once recruited. Then the level 1 stats.
	static readonly (int num, string name, int kind, int tier, int hp, int atk, int def, int spd, int mag)[] Classes = {
		(1, "Soldier", 1, 1, 100, 10, 8, 6, 2), (2, "Medic", 1, 1, 80, 5, 6, 7, 10),
		(3, "Dark Mage", 1, 1, 70, 4, 4, 6, 14), (4, "Thief", 1, 1, 75, 9, 5, 12, 3),
		(5, "Legionnaire", 1, 2, 130, 13, 12, 7, 3), (6, "Mystic", 1, 2, 95, 6, 7, 8, 16),
		(7, "Heavy Knight", 1, 2, 160, 12, 16, 4, 2), (8, "Fire Dancer", 1, 2, 95, 11, 6, 13, 11),
		(9, "Samurai", 1, 2, 115, 16, 9, 11, 3), (10, "Druidess", 1, 3, 120, 8, 10, 9, 19),
		(11, "Jester", 1, 3, 110, 12, 8, 17, 10), (12, "Wind Mage", 1, 3, 100, 6, 7, 12, 22),
		(13, "Blood Knight", 1, 3, 170, 18, 14, 8, 6), (14, "Monk", 1, 4, 160, 18, 13, 16, 10),
		(15, "Berserker", 1, 4, 190, 24, 10, 12, 2), (16, "Treasure Hunter", 1, 4, 140, 15, 12, 18, 8),
		(17, "Bodybuilder", 1, 4, 230, 20, 18, 8, 2),
		(101, "Boar", 2, 1, 110, 10, 9, 6, 0), (102, "Wolf", 2, 1, 90, 11, 6, 12, 0),
		(103, "Giant Spider", 2, 1, 85, 9, 7, 10, 4), (104, "Bear", 2, 2, 160, 14, 12, 6, 0),
		(105, "Toad", 2, 2, 120, 9, 10, 8, 10), (106, "Lion", 2, 2, 130, 16, 9, 12, 0),
		(107, "Mana Butterfly", 2, 2, 80, 5, 6, 14, 16), (108, "Shroomer", 2, 3, 140, 10, 13, 7, 14),
		(109, "Cobra", 2, 3, 110, 17, 8, 16, 6), (110, "Cockatrice", 2, 3, 130, 14, 11, 13, 10),
		(111, "Unicorn", 2, 4, 170, 15, 14, 15, 20), (112, "Werewolf", 2, 4, 200, 24, 13, 16, 2),
		(201, "Skeleton", 3, 1, 90, 11, 8, 8, 2), (202, "Zombie", 3, 1, 130, 10, 9, 4, 0),
		(203, "Ghost", 3, 1, 70, 6, 5, 11, 13), (204, "Mummy", 3, 1, 120, 9, 12, 5, 6),
		(205, "Vampire", 3, 2, 150, 16, 11, 13, 12), (206, "Beholder", 3, 2, 130, 10, 10, 8, 20),
		(207, "Lich", 3, 2, 120, 8, 9, 9, 24),
		(301, "Battle Walker", 4, 1, 130, 12, 12, 5, 0), (302, "Laser Drone", 4, 1, 80, 14, 6, 12, 4),
		(303, "Supply Bot", 4, 1, 110, 6, 10, 8, 10), (304, "Gadgeteer", 4, 2, 120, 12, 10, 10, 12),
		(305, "Cyborg", 4, 2, 160, 17, 14, 10, 4), (306, "Tank", 4, 2, 220, 18, 20, 3, 0),
		(307, "Seeker", 4, 3, 140, 20, 11, 18, 10), (308, "Golem", 4, 3, 260, 20, 24, 4, 4),
		(401, "Red Dragon", 5, 1, 300, 24, 16, 8, 14), (402, "Green Dragon", 5, 1, 320, 20, 18, 8, 16),
		(403, "Metal Dragon", 5, 2, 380, 24, 26, 7, 10), (404, "Ethereal Dragon", 5, 3, 340, 22, 18, 14, 28),
		(405, "Dragon of Light", 5, 4, 420, 28, 24, 12, 30), (406, "Dragon of Darkness", 5, 4, 420, 32, 22, 12, 26),
		(2000, "Jack O' Lantern", 3, 99, 140, 14, 10, 12, 16), (2001, "Pumpkin Head", 3, 99, 200, 20, 16, 10, 12),
		(2002, "Holiday Teddy", 2, 99, 170, 14, 14, 10, 10), (2003, "Sinterklaas", 1, 99, 200, 16, 14, 10, 22)
	};

	static (int num, string name, int kind, int tier, int hp, int atk, int def, int spd, int mag) Entry(int c)
	{
		return Array.Find(Classes, x => x.num == c);
	}

	/// <summary>
	/// The kind of a class: 1 hero, 2 beast, 3 undead, 4 machine, 5 dragon (drawn at double size).
	/// </summary>
	public static int ClassType(int c)
	{
		return Entry(c).kind;
	}

	public string ClassName()
	{
		return Entry(classNum).name;
	}

	/// <summary>
	/// Takes on a class: its name, sprites and stats. Level, TP, equipment and timers stay.
	/// </summary>
	public void SetClass(int c)
	{
		classNum = c;
		characterName = ClassName();
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i] = Resources.Load<Sprite>("Characters/" + characterName + "_" + i);
		}
		CalculateStats();
	}

	public static HeroData RandomHero(int level, bool includeRecruited) { return RandomOfKind(1, Math.Max(level, 1), includeRecruited); }
	public static HeroData RandomBeast(int level, bool includeRecruited) { return RandomOfKind(2, Math.Max(level, 1), includeRecruited); }
	public static HeroData RandomUndead(int level, bool includeRecruited) { return RandomOfKind(3, Math.Max(level, 1), includeRecruited); }
	public static HeroData RandomMachine(int level, bool includeRecruited) { return RandomOfKind(4, Math.Max(level, 1), includeRecruited); }

	/// <summary>
	/// level is the number of dragons beaten: 0 brings the Red and Green Dragons, each dragon
	/// beaten adds the next tier.
	/// </summary>
	public static HeroData RandomDragon(int level, bool includeRecruited) { return RandomOfKind(5, Math.Max(level, 0) + 1, includeRecruited); }

	// A level 1 member of a random class of that kind up to maxTier; with includeRecruited, the
	// classes already recruited may come whatever their tier.
	static HeroData RandomOfKind(int kind, int maxTier, bool includeRecruited)
	{
		List<int> pool = new List<int>();
		foreach (var c in Classes)
		{
			if (c.kind == kind && (c.tier <= maxTier || includeRecruited && PrimaryData.unlockedHeroClasses.Contains(c.num)))
				pool.Add(c.num);
		}
		HeroData h = new HeroData();
		h.SetClass(pool[PrimaryData.Rand.Next(pool.Count)]);
		h.Refresh();
		return h;
	}

	public void LevelToLevel(int n)
	{
		Level = n;
		CalculateStats();
	}

	public void Refresh()
	{
		CalculateStats();
		HP = maxHP;
	}

	/// <summary>
	/// The larger of Level and the highest level recorded for this class.
	/// </summary>
	public int HighLevel()
	{
		int i = PrimaryData.unlockedHeroClasses.IndexOf(classNum);
		if (i < 0)
			return Level;
		return Math.Max(Level, PrimaryData.unlockedHeroLevels[i]);
	}

	public List<Item> AllEquipment()
	{
		List<Item> list = new List<Item>();
		foreach (Item i in new Item[] { weapon, armor, helm, shield, boots, rune })
		{
			if (i != null)
				list.Add(i);
		}
		return list;
	}

	/// <summary>
	/// The class's stats grown 10% a level above 1, then 1% a TP, plus the equipment. A hero at
	/// full HP stays at full HP.
	/// </summary>
	public void CalculateStats()
	{
		var c = Entry(classNum);
		double m = (1 + 0.1 * (Level - 1)) * (1 + 0.01 * TP);
		bool full = HP >= maxHP;
		maxHP = (int)(c.hp * m);
		attack = (int)(c.atk * m);
		defense = (int)(c.def * m);
		speed = (int)(c.spd * m);
		magic = (int)(c.mag * m);
		foreach (Item i in AllEquipment())
		{
			i.SetEquipmentValues();
			maxHP += i.maxHP;
			attack += i.attack;
			defense += i.defense;
			speed += i.speed;
			magic += i.magic;
		}
		HP = full ? maxHP : Math.Min(HP, maxHP);
	}
}
