using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's resources, party and unlocks; the values here are those of a new game.
/// </summary>
public class PrimaryData
{
	// Enough gold for one level 1 recruit (100 gold a level).
	public static IdleNumber _gold = new IdleNumber(100);
	public static IdleNumber _gems = new IdleNumber(0);
	public static IdleNumber _timeMana = new IdleNumber(0);
	public static IdleNumber _timeManaWaiting = new IdleNumber(0);
	public static IdleNumber seasonalCurrency = new IdleNumber(0);

	public static System.Random Rand = new System.Random();

	// Party slots, null when empty.
	public static HeroData hero1, hero2, hero3, hero4;

	// Parallel lists: a recruited class and the highest level it reached.
	public static List<int> unlockedHeroClasses = new List<int>();
	public static List<int> unlockedHeroLevels = new List<int>();

	public static int StatueLevelTimelinePicker;
	public static int dragonsBeaten;
	public static int timesRebirthed;

	/// <summary>
	/// The party's heroes.
	/// </summary>
	public static List<HeroData> HeroList()
	{
		return new HeroData[] { hero1, hero2, hero3, hero4 }.Where(h => h != null).ToList();
	}

	/// <summary>
	/// Every owned hero: the five buildings' lists, plus party guests who are in none.
	/// </summary>
	public static List<HeroData> AllHeroesList()
	{
		List<HeroData> all = new List<HeroData>();
		foreach (List<HeroData> list in new List<HeroData>[] { TavernScript.Heroes, ForestScript.Heroes, GraveyardScript.Heroes, FactoryScript.Heroes, NestScript.Heroes })
		{
			if (list != null)
				all.AddRange(list);
		}
		all.AddRange(HeroList().Where(h => !all.Contains(h)));
		return all;
	}
}
