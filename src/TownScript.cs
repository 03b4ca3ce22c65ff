using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The town on the scene's Canvas, where the program starts: it loads the game, draws the
/// resources and the party, counts every timer down and opens the building screens.
/// </summary>
public class TownScript : MonoBehaviour
{
	public static bool heroClicked;
	public static bool objectClicked;
	public static bool clickBlocked;
	public static string clickBlockBuilding = "";
	public static bool wentDownDimension;

	void Start()
	{
		bool newGame = !SaveData.Load();
		if (newGame)
		{
			if (TavernScript.Heroes == null)
				TavernScript.Heroes = new List<HeroData>();
			if (ForestScript.Heroes == null)
				ForestScript.Heroes = new List<HeroData>();
			if (GraveyardScript.Heroes == null)
				GraveyardScript.Heroes = new List<HeroData>();
			if (FactoryScript.Heroes == null)
				FactoryScript.Heroes = new List<HeroData>();
			if (NestScript.Heroes == null)
				NestScript.Heroes = new List<HeroData>();
			if (InventoryScript.inventory == null)
				InventoryScript.inventory = new List<Item>();
			if (StorageScript.inventory == null)
				StorageScript.inventory = new List<Item>();
			StoryScript.InitTutorials();
		}
		// SaveData.Load has set the saved language id.
		if (LocalizationManager.instance != null)
		{
			LocalizationManager.instance.LoadLocalizedText(LocalizationManager.LanguageName(LocalizationManager.instance.currentLanguageID));
		}
		TrainingScript.Init();
		SetResourceTextGlobal();
		SetHero(PrimaryData.hero1, 1);
		SetHero(PrimaryData.hero2, 2);
		SetHero(PrimaryData.hero3, 3);
		SetHero(PrimaryData.hero4, 4);
		if (newGame)
		{
			// InitText marks the intro story as shown.
			GameObject story = (GameObject)Instantiate(Resources.Load("StoryPrefab"));
			story.transform.SetParent(transform, false);
			story.transform.GetComponent<StoryScript>().InitText(StoryScript.INTRO_STORY);
		}
	}

	void Update()
	{
		PassTime(Time.deltaTime);
	}

	// Unity sends this when the player quits; purchases and upgrades that do not save are kept.
	void OnApplicationQuit()
	{
		new SaveData().Save();
	}

	/// <summary>
	/// Counts the visitor timers and every owned hero's recovery down, none below 0, and trains.
	/// The building screens only display these timers. Also used for the time away from a save.
	/// </summary>
	public static void PassTime(float seconds)
	{
		TavernScript.secondsToNewHeroes = Down(TavernScript.secondsToNewHeroes, seconds);
		ForestScript.secondsToNewHeroes = Down(ForestScript.secondsToNewHeroes, seconds);
		GraveyardScript.secondsToNewHeroes = Down(GraveyardScript.secondsToNewHeroes, seconds);
		FactoryScript.secondsToNewHeroes = Down(FactoryScript.secondsToNewHeroes, seconds);
		NestScript.secondsToNewHeroes = Down(NestScript.secondsToNewHeroes, seconds);
		foreach (HeroData h in PrimaryData.AllHeroesList())
		{
			h.secondsToRecover = Down(h.secondsToRecover, seconds);
		}
		TrainingScript.UpdateTime(seconds);
	}

	static float Down(float timer, float seconds)
	{
		return System.Math.Max(0f, timer - seconds);
	}

	/// <summary>
	/// Opens a screen prefab under the Canvas, unless a tutorial blocks every other target.
	/// </summary>
	public static void GlobalClickBuilding(string prefabName)
	{
		if (clickBlocked && clickBlockBuilding != prefabName)
			return;
		GameObject screen = (GameObject)Instantiate(Resources.Load(prefabName));
		screen.transform.SetParent(GameObject.Find("Canvas").transform, false);
		objectClicked = true;
	}

	/// <summary>
	/// The Map button, where the tavern tutorial points; the map itself is not part of this
	/// project, so the click only lifts the tutorial's block.
	/// </summary>
	public void ClickMap()
	{
		clickBlocked = false;
		clickBlockBuilding = "";
		TextScript.RemoveTutorialTarget();
	}

	public void ClickIAPStore()
	{
		GlobalClickBuilding("IAPStorePrefab");
	}

	public void ClickStorage()
	{
		GameObject list = (GameObject)Instantiate(Resources.Load("ItemListPrefab"));
		list.transform.SetParent(transform, false);
		list.transform.GetComponent<ItemListScript>().SetInventory(StorageScript.inventory, 5, null);
	}

	public static void GlobalSetTimelineData()
	{
		AlternateTimeline.timelineA = AlternateTimeline.currentTimelineA > 0 ? new AlternateTimeline(AlternateTimeline.currentTimelineA) : null;
		AlternateTimeline.timelineB = AlternateTimeline.currentTimelineB > 0 ? new AlternateTimeline(AlternateTimeline.currentTimelineB) : null;
		SetResourceTextGlobal();
		new SaveData().Save();
	}

	/// <summary>
	/// Draws a hero (or an empty slot for null) in the town's party slot 1 to 4.
	/// </summary>
	public static void SetHero(HeroData h, int slot)
	{
		Transform s = GameObject.Find("Canvas").transform.Find("PartyPanel").transform.Find("Slot" + slot).transform;
		s.Find("Image").gameObject.SetActive(h != null);
		s.Find("textClass").transform.GetComponent<Text>().text = h == null ? string.Empty : h.ClassName();
		s.Find("textLevel").transform.GetComponent<Text>().text = h == null ? string.Empty : "Lv. " + h.Level;
		if (h != null)
		{
			s.Find("Image").transform.GetComponent<Image>().sprite = h.sprites[1];
		}
	}

	public static void SetResourceTextGlobal()
	{
		Transform panel = GameObject.Find("Canvas").transform.Find("ResourcePanel").transform;
		panel.Find("textGold").transform.GetComponent<Text>().text = PrimaryData._gold.StringVersionC();
		panel.Find("textGems").transform.GetComponent<Text>().text = PrimaryData._gems.StringVersionC();
		panel.Find("textTimeMana").transform.GetComponent<Text>().text = PrimaryData._timeMana.StringVersionC();
	}
}
