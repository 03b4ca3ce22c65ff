/*
 * Copies the game's progress statics into this object's fields and writes them out, and on load
 * reads them back and pushes them into the statics again. Sync is the one table of field-to-static
 * pairs and runs in both directions, so a value written by Save returns through the same line in
 * Load. Heroes are addressed by position in Owned(), whose order must match between saving and
 * loading. Load then restores sprites, party and training slots, timelines and language, and last
 * hands the time since saving to TownScript.PassTime.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The saved game: one public field for each static that holds progress, written as JSON under
/// Application.persistentDataPath. Every hero is stored once, in its building list or among the
/// guests; party and training slots keep only its index in Owned().
/// </summary>
[System.Serializable]
public class SaveData
{
	// Ticks of IdleTime.GetTime() when saved, for the time passed while away.
	public long SaveTime;
	/// <summary>
	/// Created with the object so Save can set the language id on it without a null check.
	/// </summary>
	public LanguageSave Language = new LanguageSave();

	public IdleNumber Gold, Gems, TimeMana, TimeManaWaiting, SeasonalCurrency;
	public List<int> UnlockedHeroClasses, UnlockedHeroLevels;
	public int StatueLevelTimelinePicker, DragonsBeaten, TimesRebirthed;
	public int EnchanterLevel, JewelerLevel, TrainingLevel;
	public bool PagedStorage, MagicUnlocked;
	public List<Item> Inventory, Storage;

	public bool RebirthStoryShown, IntroStoryShown, Boss1StoryShown, Boss2StoryShown, Boss3StoryShown, Boss4StoryShown, Boss5StoryShown;
	public bool[] TutorialsShown;

	/// <summary>
	/// Load rebuilds AlternateTimeline.timelineA and timelineB from the two current ids; an id of 0
	/// or less gives no timeline.
	/// </summary>
	public int CurrentTimelineA, CurrentTimelineB, NextTimelineA, NextTimelineB, NextTimelineA2, NextTimelineB2, NextTimelineA3, NextTimelineB3;

	public int TavernBedQuantityLevel, TavernFoodLevel, TavernStoolLevel, TavernDrinkLevel;
	public int ForestBedQuantityLevel, ForestFoodLevel, ForestStoolLevel, ForestDrinkLevel;
	public int GraveyardBedQuantityLevel, GraveyardFoodLevel, GraveyardStoolLevel, GraveyardDrinkLevel;
	public int FactoryBedQuantityLevel, FactoryFoodLevel, FactoryStoolLevel, FactoryDrinkLevel;
	public int NestBedQuantityLevel, NestFoodLevel, NestStoolLevel, NestDrinkLevel;
	public bool ForestUnlocked, GraveyardUnlocked, FactoryUnlocked, NestUnlocked;
	public bool TavernCompletedRun, ForestCompletedRun, GraveyardCompletedRun, FactoryCompletedRun, NestCompletedRun;
	/// <summary>
	/// Saved as they stood; Load then lowers them by the time away, stopping at 0.
	/// </summary>
	public float TavernSecondsToNewHeroes, ForestSecondsToNewHeroes, GraveyardSecondsToNewHeroes, FactorySecondsToNewHeroes, NestSecondsToNewHeroes;
	/// <summary>
	/// Stored in full and outside Owned(), so no slot index can point at a visitor.
	/// </summary>
	public HeroData[] TavernVisitingHeroes, ForestVisitingHeroes, GraveyardVisitingHeroes, FactoryVisitingHeroes, NestVisitingHeroes;
	/// <summary>
	/// Their order here and in Owned() decides every HeroSlots index.
	/// </summary>
	public List<HeroData> TavernHeroes, ForestHeroes, GraveyardHeroes, FactoryHeroes, NestHeroes;

	// Party or training heroes who are in no building list.
	public List<HeroData> Guests;
	// PrimaryData.hero1..hero4, then TrainingScript.hero1 and hero2: an index in Owned(), -1 for none.
	public int[] HeroSlots;

	/// <summary>
	/// Rebuilds Guests and HeroSlots from the current statics on every call, so a fresh SaveData is
	/// enough.
	/// </summary>
	public void Save()
	{
		// Must come first: the building list fields that Owned() reads below are filled here.
		Sync(false);
		// Load turns these ticks back into a DateTime to measure the time away.
		SaveTime = IdleTime.GetTime().Ticks;
		if (LocalizationManager.instance != null)
		{
			Language.Language = LocalizationManager.instance.currentLanguageID;
		}
		// Positions 0 to 3 are the party and 4 and 5 training; Load reads h[0] to h[5] in this
		// same order.
		HeroData[] slots = { PrimaryData.hero1, PrimaryData.hero2, PrimaryData.hero3, PrimaryData.hero4, TrainingScript.hero1, TrainingScript.hero2 };
		// Empty before Owned() runs, so owned starts as the building lists alone.
		Guests = new List<HeroData>();
		List<HeroData> owned = Owned();
		foreach (HeroData h in slots)
		{
			// Contains keeps a hero who sits in two slots, or already lives in a building, from
			// being stored twice.
			if (h != null && !owned.Contains(h))
			{
				Guests.Add(h);
				// Appending to owned as to Guests keeps owned equal to what Owned() will return at
				// load.
				owned.Add(h);
			}
		}
		// Example: Tavern holds A and B, hero1 is A, hero2 and training hero1 are C in no list;
		// Guests is [C], owned [A, B, C], HeroSlots [0, 2, -1, -1, 2, -1].
		HeroSlots = Array.ConvertAll(slots, h => owned.IndexOf(h));
		File.WriteAllText(FileName(), JsonUtility.ToJson(this));
	}

	/// <summary>
	/// Restores the saved game and applies the time passed since saving; false when there is no
	/// save yet (a new game).
	/// </summary>
	public static bool Load()
	{
		// TownScript.Start treats false as a new game and fills any missing lists itself; the
		// statics are left as they are.
		if (!File.Exists(FileName()))
		{
			return false;
		}
		// A field missing from the file keeps the value a new SaveData gives it, so fields without
		// an initializer come back null.
		SaveData s = JsonUtility.FromJson<SaveData>(File.ReadAllText(FileName()));
		// From here the statics hold the loaded objects; a missing building list becomes a new
		// empty static list while its field stays null.
		s.Sync(true);
		// Same order as Save's owned list, so each HeroSlots index finds the hero it was written
		// for.
		List<HeroData> owned = s.Owned();
		// Pictures are art, not progress: every hero takes its class's sprites again.
		foreach (HeroData[] heroes in new HeroData[][] { owned.ToArray(), s.TavernVisitingHeroes, s.ForestVisitingHeroes, s.GraveyardVisitingHeroes, s.FactoryVisitingHeroes, s.NestVisitingHeroes })
		{
			// A visitor array missing from the file is null and skipped.
			foreach (HeroData hero in heroes ?? new HeroData[0])
			{
				hero?.SetClass(hero.classNum);
			}
		}
		// -1 becomes an empty slot; any other index must lie inside owned, as it does for a file
		// written by Save.
		HeroData[] h = Array.ConvertAll(s.HeroSlots, i => i < 0 ? null : owned[i]);
		PrimaryData.hero1 = h[0];
		PrimaryData.hero2 = h[1];
		PrimaryData.hero3 = h[2];
		PrimaryData.hero4 = h[3];
		TrainingScript.hero1 = h[4];
		TrainingScript.hero2 = h[5];
		// Timeline objects are not saved but rebuilt from the ids Sync restored, as
		// TownScript.GlobalSetTimelineData does.
		AlternateTimeline.timelineA = AlternateTimeline.currentTimelineA > 0 ? new AlternateTimeline(AlternateTimeline.currentTimelineA) : null;
		AlternateTimeline.timelineB = AlternateTimeline.currentTimelineB > 0 ? new AlternateTimeline(AlternateTimeline.currentTimelineB) : null;
		if (LocalizationManager.instance != null)
		{
			// TownScript.Start loads the text for this id right after Load returns.
			LocalizationManager.instance.currentLanguageID = s.Language.Language;
		}
		// Runs after the slots are set so party guests' recovery counts down too; a clock set back
		// gives 0, and 300 seconds away lowers each timer by 300.
		TownScript.PassTime((float)Math.Max(0.0, (IdleTime.GetTime() - new DateTime(s.SaveTime)).TotalSeconds));
		return true;
	}

	private static string FileName()
	{
		// One fixed name, so every Save replaces the last and there is a single save slot.
		return Path.Combine(Application.persistentDataPath, "save.json");
	}

	// Every owned hero once: the five building lists, then the guests.
	private List<HeroData> Owned()
	{
		// A new list each call, so Save can append guests to it without touching the building
		// lists.
		List<HeroData> all = new List<HeroData>();
		foreach (List<HeroData> list in new List<HeroData>[] { TavernHeroes, ForestHeroes, GraveyardHeroes, FactoryHeroes, NestHeroes, Guests })
		{
			if (list != null)
			{
				all.AddRange(list);
			}
		}
		return all;
	}

	// Copies between a field and the static it mirrors: into the statics on load, else into the fields.
	private static void Copy<T>(bool load, ref T field, ref T value)
	{
		if (load)
		{
			value = field;
		}
		else
		{
			field = value;
		}
	}

	// A building list that was never set comes back empty, since the screens walk it.
	private static void Copy(bool load, ref List<HeroData> field, ref List<HeroData> value)
	{
		// Chosen over the generic Copy for the five building lists, as a non-generic match is
		// preferred; other lists, such as Inventory and Storage, can load as null.
		Copy<List<HeroData>>(load, ref field, ref value);
		if (load && value == null)
		{
			value = new List<HeroData>();
		}
	}

	/// <summary>
	/// Every saved value needs a field above and one line here; the same line serves both Save and
	/// Load.
	/// </summary>
	private void Sync(bool load)
	{
		Copy(load, ref Gold, ref PrimaryData._gold);
		Copy(load, ref Gems, ref PrimaryData._gems);
		Copy(load, ref TimeMana, ref PrimaryData._timeMana);
		Copy(load, ref TimeManaWaiting, ref PrimaryData._timeManaWaiting);
		Copy(load, ref SeasonalCurrency, ref PrimaryData.seasonalCurrency);
		Copy(load, ref UnlockedHeroClasses, ref PrimaryData.unlockedHeroClasses);
		Copy(load, ref UnlockedHeroLevels, ref PrimaryData.unlockedHeroLevels);
		Copy(load, ref StatueLevelTimelinePicker, ref PrimaryData.StatueLevelTimelinePicker);
		Copy(load, ref DragonsBeaten, ref PrimaryData.dragonsBeaten);
		Copy(load, ref TimesRebirthed, ref PrimaryData.timesRebirthed);
		Copy(load, ref EnchanterLevel, ref BuilderScript.EnchanterLevel);
		Copy(load, ref JewelerLevel, ref BuilderScript.JewelerLevel);
		Copy(load, ref TrainingLevel, ref BuilderScript.TrainingLevel);
		Copy(load, ref PagedStorage, ref Settings.PagedStorage);
		Copy(load, ref MagicUnlocked, ref MagicScript.unlocked);
		// Item lists use the generic Copy, so a file without them sets the inventories to null.
		Copy(load, ref Inventory, ref InventoryScript.inventory);
		Copy(load, ref Storage, ref StorageScript.inventory);

		Copy(load, ref RebirthStoryShown, ref StoryScript.RebirthStoryShown);
		Copy(load, ref IntroStoryShown, ref StoryScript.IntroStoryShown);
		Copy(load, ref Boss1StoryShown, ref StoryScript.Boss1StoryShown);
		Copy(load, ref Boss2StoryShown, ref StoryScript.Boss2StoryShown);
		Copy(load, ref Boss3StoryShown, ref StoryScript.Boss3StoryShown);
		Copy(load, ref Boss4StoryShown, ref StoryScript.Boss4StoryShown);
		Copy(load, ref Boss5StoryShown, ref StoryScript.Boss5StoryShown);
		Copy(load, ref TutorialsShown, ref StoryScript.TutorialsShown);

		Copy(load, ref CurrentTimelineA, ref AlternateTimeline.currentTimelineA);
		Copy(load, ref CurrentTimelineB, ref AlternateTimeline.currentTimelineB);
		Copy(load, ref NextTimelineA, ref AlternateTimeline.nextTimelineA);
		Copy(load, ref NextTimelineB, ref AlternateTimeline.nextTimelineB);
		Copy(load, ref NextTimelineA2, ref AlternateTimeline.nextTimelineA2);
		Copy(load, ref NextTimelineB2, ref AlternateTimeline.nextTimelineB2);
		Copy(load, ref NextTimelineA3, ref AlternateTimeline.nextTimelineA3);
		Copy(load, ref NextTimelineB3, ref AlternateTimeline.nextTimelineB3);

		Copy(load, ref TavernBedQuantityLevel, ref TavernScript.BedQuantityLevel);
		Copy(load, ref TavernFoodLevel, ref TavernScript.FoodLevel);
		Copy(load, ref TavernStoolLevel, ref TavernScript.StoolLevel);
		Copy(load, ref TavernDrinkLevel, ref TavernScript.DrinkLevel);
		Copy(load, ref TavernCompletedRun, ref TavernScript.CompletedRun);
		Copy(load, ref TavernSecondsToNewHeroes, ref TavernScript.secondsToNewHeroes);
		Copy(load, ref TavernVisitingHeroes, ref TavernScript.visitingHeroes);
		Copy(load, ref TavernHeroes, ref TavernScript.Heroes);

		Copy(load, ref ForestBedQuantityLevel, ref ForestScript.BedQuantityLevel);
		Copy(load, ref ForestFoodLevel, ref ForestScript.FoodLevel);
		Copy(load, ref ForestStoolLevel, ref ForestScript.StoolLevel);
		Copy(load, ref ForestDrinkLevel, ref ForestScript.DrinkLevel);
		Copy(load, ref ForestUnlocked, ref ForestScript.unlocked);
		Copy(load, ref ForestCompletedRun, ref ForestScript.CompletedRun);
		Copy(load, ref ForestSecondsToNewHeroes, ref ForestScript.secondsToNewHeroes);
		Copy(load, ref ForestVisitingHeroes, ref ForestScript.visitingHeroes);
		Copy(load, ref ForestHeroes, ref ForestScript.Heroes);

		Copy(load, ref GraveyardBedQuantityLevel, ref GraveyardScript.BedQuantityLevel);
		Copy(load, ref GraveyardFoodLevel, ref GraveyardScript.FoodLevel);
		Copy(load, ref GraveyardStoolLevel, ref GraveyardScript.StoolLevel);
		Copy(load, ref GraveyardDrinkLevel, ref GraveyardScript.DrinkLevel);
		Copy(load, ref GraveyardUnlocked, ref GraveyardScript.unlocked);
		Copy(load, ref GraveyardCompletedRun, ref GraveyardScript.CompletedRun);
		Copy(load, ref GraveyardSecondsToNewHeroes, ref GraveyardScript.secondsToNewHeroes);
		Copy(load, ref GraveyardVisitingHeroes, ref GraveyardScript.visitingHeroes);
		Copy(load, ref GraveyardHeroes, ref GraveyardScript.Heroes);

		Copy(load, ref FactoryBedQuantityLevel, ref FactoryScript.BedQuantityLevel);
		Copy(load, ref FactoryFoodLevel, ref FactoryScript.FoodLevel);
		Copy(load, ref FactoryStoolLevel, ref FactoryScript.StoolLevel);
		Copy(load, ref FactoryDrinkLevel, ref FactoryScript.DrinkLevel);
		Copy(load, ref FactoryUnlocked, ref FactoryScript.Unlocked);
		Copy(load, ref FactoryCompletedRun, ref FactoryScript.CompletedRun);
		Copy(load, ref FactorySecondsToNewHeroes, ref FactoryScript.secondsToNewHeroes);
		Copy(load, ref FactoryVisitingHeroes, ref FactoryScript.visitingHeroes);
		Copy(load, ref FactoryHeroes, ref FactoryScript.Heroes);

		Copy(load, ref NestBedQuantityLevel, ref NestScript.BedQuantityLevel);
		Copy(load, ref NestFoodLevel, ref NestScript.FoodLevel);
		Copy(load, ref NestStoolLevel, ref NestScript.StoolLevel);
		Copy(load, ref NestDrinkLevel, ref NestScript.DrinkLevel);
		Copy(load, ref NestUnlocked, ref NestScript.unlocked);
		Copy(load, ref NestCompletedRun, ref NestScript.CompletedRun);
		Copy(load, ref NestSecondsToNewHeroes, ref NestScript.secondsToNewHeroes);
		Copy(load, ref NestVisitingHeroes, ref NestScript.visitingHeroes);
		Copy(load, ref NestHeroes, ref NestScript.Heroes);
	}
}
