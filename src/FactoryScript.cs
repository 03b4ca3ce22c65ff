/*
 * Runs a building panel that shows a rotating set of visiting machines, the player's permanent
 * machines in bays, and four upgrade levels. The levels, visitor array, owned list and countdown
 * are static, so they outlive the panel object and are shared by every instance. Start draws the
 * panel from those statics and generates new visitors when the countdown has run out, while Update
 * only renders the countdown. The gem paths change the static data first, then redraw through
 * SetOldHeroes and SetBeds and save. SetOldHeroes indexes visitingHeroes and walks Heroes without
 * null checks, so SetNewHeroes and the creation of Heroes in Start must come before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FactoryScript : MonoBehaviour {

	/// <summary>
	/// When TavernLevel reaches this value the title shows "MAX" instead of a number; with all four
	/// levels at 3, the title reads "Factory, Lv. MAX".
	/// </summary>
	public static int maxLevel = 3;
	/// <summary>
	/// Drives MaxBeds, the number of bays drawn by SetBeds.
	/// </summary>
	public static int BedQuantityLevel = 1;

	/// <summary>
	/// Selects the interval in SecondsPerNewHeroUpdate and SecondsPerRecover; any value outside 2
	/// to 7 gets the 30-minute default.
	/// </summary>
	public static int FoodLevel = 1;

	/// <summary>
	/// Controls how many visitor slots SetNewHeroes fills (two, plus one per level above 1, up to
	/// seven) and which empty stools SetOldHeroes shows.
	/// </summary>
	public static int StoolLevel = 1;

	/// <summary>
	/// Caps the random starting level of new visitors through DrinkLevel squared.
	/// </summary>
	public static int DrinkLevel = 1;

	public static bool Unlocked = false;

	/// <summary>
	/// Static guard set by the first Close call, so repeated taps do not retrigger the close
	/// animation or the delayed destroy.
	/// </summary>
	public static bool clicked = false;

	/// <summary>
	/// Countdown until the next visitor refresh; Start regenerates visitors when it is zero or
	/// below, which includes the default of 0.
	/// </summary>
	public static float secondsToNewHeroes = 0;
	Text newHeroesTimerText;
	Text newHeroesTimerText2;
	// The second label's own text, shown again while the countdown runs.
	string newHeroesTimerText2Layout;

	/// <summary>
	/// Seven visitor slots; a null entry is a slot that SetNewHeroes did not fill because
	/// StoolLevel is too low.
	/// </summary>
	public static HeroData[] visitingHeroes;

	/// <summary>
	/// Owned machines, in bay order; Start creates the list if it is still null.
	/// </summary>
	public static List<HeroData> Heroes;

	public static bool CompletedRun = false;

	/// <summary>
	/// Close runs before the other building opens, so the close animation and the reset of
	/// TownScript.objectClicked happen first.
	/// </summary>
	public void ClickLeft()
	{
		Close();
		TownScript.GlobalClickBuilding("GraveyardPrefab");
	}
	public void ClickRight()
	{
		Close();
		// The right-hand neighbour is the Nest once unlocked, otherwise the Tavern.
		if(NestScript.unlocked)
		{
			TownScript.GlobalClickBuilding("NestPrefab");
		}
		else
		{
			TownScript.GlobalClickBuilding("TavernPrefab");
		}
	}
	/// <summary>
	/// Adds one extra bay for each threshold from 4 to 7 that the level reaches. Level 3 gives 3,
	/// level 5 gives 5 + 2 = 7, and level 7 gives 7 + 4 = 11.
	/// </summary>
	public static int MaxBeds()
	{
		int extra = 0;
		if(BedQuantityLevel >= 4)
		{
			extra++;
		}
		if(BedQuantityLevel >= 5)
		{
			extra++;
		}
		if(BedQuantityLevel >= 6)
		{
			extra++;
		}
		if(BedQuantityLevel >= 7)
		{
			extra++;
		}
		return BedQuantityLevel + extra;
	}
	/// <summary>
	/// Level 1 or any unlisted level gives 1800 seconds; level 6 gives 60 × 12.5 = 750 seconds.
	/// SetNewHeroes and Start store this in secondsToNewHeroes.
	/// </summary>
	public static float SecondsPerNewHeroUpdate()
	{

		if(FoodLevel == 2)
		{
			return 60f * 26;
		}
		if(FoodLevel == 3)
		{
			return 60f * 21;	
		}
		if(FoodLevel == 4)
		{
			return 60f * 18;	
		}
		if(FoodLevel == 5)
		{
			return 60f * 15;	
		}
		if(FoodLevel == 6)
		{
			return 60f * 12.5f;	
		}
		if(FoodLevel == 7)
		{
			return 60f * 10;
		}
		return 60f * 30;
	}
	/// <summary>
	/// Uses the same table as SecondsPerNewHeroUpdate; the default here is the integer 1800,
	/// converted to float on return.
	/// </summary>
	public static float SecondsPerRecover()
	{
		if(FoodLevel == 2)
		{
			return 60f * 26;
		}
		if(FoodLevel == 3)
		{
			return 60f * 21;	
		}
		if(FoodLevel == 4)
		{
			return 60f * 18;	
		}
		if(FoodLevel == 5)
		{
			return 60f * 15;	
		}
		if(FoodLevel == 6)
		{
			return 60f * 12.5f;	
		}
		if(FoodLevel == 7)
		{
			return 60f * 10;
		}
		return 60 * 30;
	}
	/// <summary>
	/// Costs 5 gems. With fewer gems, it closes the panel and opens the store instead. Otherwise it
	/// clears every owned machine's recovery timer, redraws, and saves.
	/// </summary>
	public void TryGemHeroRefresh()
	{
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(5d))
		{
			Close();
			GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
			return;
		}
		TextScript.ShowTempLabel("Thank you!  Your Machines have recovered.", 2);
		PrimaryData._gems.SubtractNumber(new IdleNumber(5));
		foreach(HeroData h in Heroes)
		{
			h.secondsToRecover = 0;
		}
		// SetOldHeroes is called here because it hides both refresh buttons once no owned machine
		// is recovering.
		SetOldHeroes();
		SetBeds();
		TownScript.SetResourceTextGlobal();
		SaveData a = new SaveData();
		a.Save();
	}
	/// <summary>
	/// Costs 5 gems and replaces every visitor. SetNewHeroes also restarts the countdown, so the
	/// timer shows a full interval afterwards.
	/// </summary>
	public void TryGem()
	{
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(5d))
		{
			Close();
			GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
			return;
		}
		TextScript.ShowTempLabel("Thank you!  New Machines have arrived.", 2);
		PrimaryData._gems.SubtractNumber(new IdleNumber(5));
		SetNewHeroes();
		SetOldHeroes();
		SetBeds();
		TownScript.SetResourceTextGlobal();
		SaveData a = new SaveData();
		a.Save();
	}
	public void ClickGem()
	{
		GemConfirmScript.ShowConfirm("FactoryVisitors", gameObject);
	}
	public void ClickHeroRefreshGem()
	{
		GemConfirmScript.ShowConfirm("FactoryHeroes", gameObject);
	}
	public void ClickAd()
	{
		transform.GetComponent<AdScript>().ShowAd("FactoryVisitingHeroes", gameObject);
	}
	public void ClickHeroAd()
	{
		transform.GetComponent<AdScript>().ShowAd("FactoryHeroes", gameObject);
	}
	/// <summary>
	/// The building level is the lowest of the four upgrades; bed 4, food 2, stool 3, drink 5 gives
	/// 2.
	/// </summary>
	public static int TavernLevel()
	{
		int low = Math.Min(BedQuantityLevel, FoodLevel);
		low = Math.Min(low, StoolLevel);
		low = Math.Min(low, DrinkLevel);
		return low;
	}
	public void ClickUpgrade()
	{
		// Only one upgrade panel may be open, so a second click does nothing.
		if(TavernUpgradeScript.open)
		{
			return;
		}
		GameObject g = (GameObject)GameObject.Instantiate(Resources.Load("TavernUpgradePrefab"));
		g.transform.SetParent(GameObject.Find("Canvas").transform, false);
		g.transform.GetComponent<TavernUpgradeScript>().SetData("Factory");
		Close();
	}
	/// <summary>
	/// index is the 1-based slot number from the UI, so index - 1 addresses visitingHeroes.
	/// TownScript.heroClicked blocks a second hero panel from opening while one is shown.
	/// </summary>
	public void ClickVisitingHero(int index)
	{
		if(visitingHeroes ==  null || visitingHeroes[index - 1] == null || TownScript.heroClicked)
		{
			return;
		}
		TownScript.heroClicked = true;
		HeroData h = visitingHeroes[index - 1];
		GameObject g = (GameObject)GameObject.Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		g.transform.SetParent(GameObject.Find("Canvas").transform, false);
		g.transform.GetComponent<HeroPanelScript>().SetData(h, -1);
		// Visitors get the hire and recruit buttons, which an owned machine's panel does not show.
		g.transform.transform.Find("Frame").transform.Find("OneTimeHireButton").gameObject.SetActive(true);
		g.transform.transform.Find("Frame").transform.Find("RecruitButton").gameObject.SetActive(true);
		// These fields let the hero panel find this building and the slot that is being hired
		// from.
		g.transform.GetComponent<HeroPanelScript>().inFactory = true;
		g.transform.GetComponent<HeroPanelScript>().tavernBuildingObject = gameObject;
		g.transform.GetComponent<HeroPanelScript>().tavernIndex = index - 1;
		g.transform.GetComponent<HeroPanelScript>().tavernObject = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot" + index).gameObject;
	}
	//Close
	public void Close()
	{
		if(!clicked)
		{
			clicked = true;
			gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
			// The one-second delay lets the "Close" animation play before the object is removed.
			Destroy(gameObject, 1.0f);
			TownScript.objectClicked = false;
		}
	}
	//Bed
	public void ClickBed()
	{
		TextScript.ShowText("Bays","Bays determine the number of permanent machines you may have.");
	}
	public void ClickStool()
	{
		TextScript.ShowText("Tools", "Tools determine the number of machines that will be produced at each refresh.");
	}
	public void ClickFood()
	{
		TextScript.ShowText("Batteries", "Batteries determine how frequently new machines will be built.");
	}
	public void ClickDrink()
	{
		TextScript.ShowText("Oil", "Oil determine the maximum starting level for machines.");
	}

	//=-----------------------------------HERO STUFF

	public static void SetNewHeroes()
	{
		// Slots 0 and 1 are always filled, and slot k from 2 to 6 is filled when StoolLevel > k -
		// 1. With StoolLevel 3, slots 0 to 3 are filled, giving four visitors, and slots 4 to 6
		// stay null.
		secondsToNewHeroes = SecondsPerNewHeroUpdate();
		visitingHeroes = new HeroData[7];
		// Each visitor is generated separately at the current TavernLevel.
		visitingHeroes[0] = HeroData.RandomMachine(TavernLevel(), true);
		visitingHeroes[1] = HeroData.RandomMachine(TavernLevel(), true);
		if(StoolLevel > 1)
		{
			visitingHeroes[2] = HeroData.RandomMachine(TavernLevel(), true);
		}
		if(StoolLevel > 2)
		{
			visitingHeroes[3] = HeroData.RandomMachine(TavernLevel(), true);
		}
		if(StoolLevel > 3)
		{
			visitingHeroes[4] = HeroData.RandomMachine(TavernLevel(), true);
		}
		if(StoolLevel > 4)
		{
			visitingHeroes[5] = HeroData.RandomMachine(TavernLevel(), true);
		}
		if(StoolLevel > 5)
		{
			visitingHeroes[6] = HeroData.RandomMachine(TavernLevel(), true);
		}
		foreach(HeroData h in visitingHeroes)
		{
			if(h != null)
			{
				// Unless timeline 11 is active, the visitor's level is re-rolled. The bound passed
				// to Next is DrinkLevel² + 1, so DrinkLevel 3 passes 10, and Math.Max turns a zero
				// draw into level 1.
				if(!AlternateTimeline.HasTimeline(11))
				{
					h.LevelToLevel(Math.Max(1, PrimaryData.Rand.Next(DrinkLevel * DrinkLevel + 1)));
				}
				h.Refresh();
			}
		}
	}
	/// <summary>
	/// Rebuilds the seven visiting slots. An empty slot is hidden and an empty stool is shown in
	/// its place, but only when the StoolLevel allows that slot.
	/// </summary>
	public void SetOldHeroes()
	{
		// Every stool marker is hidden first, so only those switched on below stay visible.
		for(int i = 1; i < 8; i++)
		{
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool" + i).gameObject.SetActive(false);
		}
		Transform slot1 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot1").transform;
		slot1.gameObject.SetActive(true);
		// Slots 1 and 2 always show an empty stool when vacant; later slots show one only if
		// StoolLevel allows them.
		if(visitingHeroes[0] == null)
		{
			slot1.gameObject.SetActive(false);
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool1").gameObject.SetActive(true);
		}
		else
		{
			slot1.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[0].sprites[1];
			slot1.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[0].ClassName();
			// Stars come from HighLevel while the number comes from Level. HighLevel 30 gives "
			// **", and 50 or more gives " ***".
			string star = string.Empty;
			if(visitingHeroes[0].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[0].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[0].HighLevel() >= 50)
			{
				star += "*";
			}
			slot1.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[0].Level + star;
		}
		Transform slot2 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot2").transform;
		slot2.gameObject.SetActive(true);
		if(visitingHeroes[1] == null)
		{
			slot2.gameObject.SetActive(false);
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool2").gameObject.SetActive(true);
		}
		else
		{
			slot2.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[1].sprites[1];
			slot2.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[1].ClassName();
			string star = string.Empty;
			if(visitingHeroes[1].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[1].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[1].HighLevel() >= 50)
			{
				star += "*";
			}
			slot2.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[1].Level + star;
		}
		Transform slot3 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot3").transform;
		slot3.gameObject.SetActive(true);
		if(visitingHeroes[2] == null)
		{
			slot3.gameObject.SetActive(false);
			// The stool gates match the fill rules in SetNewHeroes, so a stool shows only for a
			// slot the current StoolLevel could fill.
			if(StoolLevel > 1)
			{
				transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool3").gameObject.SetActive(true);
			}
		}
		else
		{
			slot3.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[2].sprites[1];
			slot3.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[2].ClassName();
			string star = string.Empty;
			if(visitingHeroes[2].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[2].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[2].HighLevel() >= 50)
			{
				star += "*";
			}
			slot3.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[2].Level + star;
		}
		Transform slot4 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot4").transform;
		slot4.gameObject.SetActive(true);
		if(visitingHeroes[3] == null)
		{
			slot4.gameObject.SetActive(false);
			if(StoolLevel > 2)
			{
				transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool4").gameObject.SetActive(true);
			}
		}
		else
		{
			slot4.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[3].sprites[1];
			slot4.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[3].ClassName();
			string star = string.Empty;
			if(visitingHeroes[3].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[3].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[3].HighLevel() >= 50)
			{
				star += "*";
			}
			slot4.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[3].Level + star;
		}
		Transform slot5 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot5").transform;
		slot5.gameObject.SetActive(true);
		if(visitingHeroes[4] == null)
		{
			slot5.gameObject.SetActive(false);
			if(StoolLevel > 3)
			{
				transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool5").gameObject.SetActive(true);
			}
		}
		else
		{
			slot5.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[4].sprites[1];
			slot5.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[4].ClassName();
			string star = string.Empty;
			if(visitingHeroes[4].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[4].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[4].HighLevel() >= 50)
			{
				star += "*";
			}
			slot5.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[4].Level + star;
		}
		Transform slot6 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot6").transform;
		slot6.gameObject.SetActive(true);
		if(visitingHeroes[5] == null)
		{
			slot6.gameObject.SetActive(false);
			if(StoolLevel > 4)
			{
				transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool6").gameObject.SetActive(true);
			}
		}
		else
		{
			slot6.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[5].sprites[1];
			slot6.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[5].ClassName();
			string star = string.Empty;
			if(visitingHeroes[5].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[5].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[5].HighLevel() >= 50)
			{
				star += "*";
			}
			slot6.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[5].Level + star;
		}
		Transform slot7 = transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot7").transform;
		slot7.gameObject.SetActive(true);
		if(visitingHeroes[6] == null)
		{
			slot7.gameObject.SetActive(false);
			if(StoolLevel > 5)
			{
				transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool7").gameObject.SetActive(true);
			}
		}
		else
		{
			slot7.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[6].sprites[1];
			slot7.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[6].ClassName();
			string star = string.Empty;
			if(visitingHeroes[6].HighLevel() >= 10)
			{
				star = " *";
			}
			if(visitingHeroes[6].HighLevel() >= 25)
			{
				star += "*";
			}
			if(visitingHeroes[6].HighLevel() >= 50)
			{
				star += "*";
			}
			slot7.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[6].Level + star;
		}
		// If no owned machine is recovering, including when the list is empty, both refresh
		// buttons are hidden. Nothing here shows them again.
		bool allMachinesReady = true;
		foreach(HeroData h in Heroes)
		{
			if(h.secondsToRecover > 0)
			{
				allMachinesReady = false;
				break;
			}
		}
		if(allMachinesReady)
		{
			transform.transform.Find("Frame").transform.Find("RefreshHeroesButton").gameObject.SetActive(false);
			transform.transform.Find("Frame").transform.Find("RefreshHeroesGem").gameObject.SetActive(false);
		}
	}
	public void SetBeds()
	{
		// Old bays are removed and all MaxBeds bays are rebuilt. Only children whose names contain
		// "TavernBedPrefab", which includes the instantiated clones, are destroyed.
		Transform parent = transform.transform.Find("Frame").transform.Find("OwnedHeroPanel").transform.Find("Grid").transform;
		foreach (Transform child in parent) 
		{
			if(child.name.Contains("TavernBedPrefab"))
			{
	    		Destroy(child.gameObject);
    		}
		}
		// MaxBeds is re-evaluated on each pass. Bays beyond Heroes.Count stay empty. Machines
		// beyond MaxBeds get no bay, yet they are still counted in the label, as in "Bays (8/7)".
		for(int i = 0; i < MaxBeds(); i++)
		{
			GameObject bed = (GameObject)GameObject.Instantiate(Resources.Load("TavernBedPrefab"));
			bed.transform.SetParent(parent, false);
			if(Heroes.Count > i)
			{
				bed.transform.Find("BedImage").gameObject.SetActive(false);
				bed.transform.Find("Image").gameObject.SetActive(true);
				bed.transform.Find("textClass").gameObject.SetActive(true);
				bed.transform.Find("textLevel").gameObject.SetActive(true);
				bed.transform.Find("Button").gameObject.SetActive(true);
				bed.transform.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = Heroes[i].sprites[1];
				bed.transform.Find("textClass").transform.GetComponent<Text>().text = Heroes[i].ClassName();
				string star = string.Empty;
				if(Heroes[i].HighLevel() >= 10)
				{
					star = " *";
				}
				if(Heroes[i].HighLevel() >= 25)
				{
					star += "*";
				}
				if(Heroes[i].HighLevel() >= 50)
				{
					star += "*";
				}
				bed.transform.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + Heroes[i].Level.ToString() + star;
				bed.transform.GetComponent<TavernBedScript>().SetData(Heroes[i], gameObject);
				bed.transform.GetComponent<TavernBedScript>().inFactory = true;
				// A status icon appears when the machine is in PrimaryData.HeroList, recovering,
				// or training. Recovering takes priority over training. A machine that is only
				// listed keeps the prefab's icon sprite.
				if(PrimaryData.HeroList().Contains(Heroes[i]) || Heroes[i].secondsToRecover > 0 || Heroes[i].training)
				{
					bed.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(true);
					if(Heroes[i].secondsToRecover > 0)
					{
						bed.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Bed");
					}
					else if(Heroes[i].training)
					{
						bed.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Attack");
					}
				}
			}
		}
		// The label shows owned count over capacity, such as "Bays (3/5)".
		transform.transform.Find("Frame").transform.Find("textBeds").transform.GetComponent<Text>().text = "Bays (" + Heroes.Count + "/" + MaxBeds() +")";
	}
	//=============================== START

	void Start () {
		// Heroes is created before SetOldHeroes and SetBeds walk it.
		TavernScript.SetAllClicked(false);
		if(Heroes == null)
		{
			Heroes = new List<HeroData>();
		}

		if(StoolLevel < 5)
		{
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot7").gameObject.SetActive(false);
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot6").gameObject.SetActive(false);
		}
		if(StoolLevel < 4)
		{
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot5").gameObject.SetActive(false);
		}
		if(StoolLevel < 3)
		{
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot4").gameObject.SetActive(false);
		}
		if(StoolLevel < 2)
		{
			transform.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot3").gameObject.SetActive(false);
		}

		newHeroesTimerText = transform.transform.Find("Frame").transform.Find("textNewHeroes").transform.GetComponent<Text>();
		newHeroesTimerText2 = transform.transform.Find("Frame").transform.Find("textNewHeroes (1)").transform.GetComponent<Text>();
		// The label's text is captured before Update starts overwriting it, so it can be restored
		// while the countdown runs.
		newHeroesTimerText2Layout = newHeroesTimerText2.text;
		transform.transform.Find("Frame").transform.Find("StoolImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + StoolLevel;
		transform.transform.Find("Frame").transform.Find("BedImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + BedQuantityLevel;
		transform.transform.Find("Frame").transform.Find("FoodImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + FoodLevel;
		transform.transform.Find("Frame").transform.Find("DrinkImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + DrinkLevel;

		// An expired countdown regenerates visitors before drawing. Otherwise the stored visitors
		// are drawn unchanged.
		if(secondsToNewHeroes <= 0)
		{
			SetNewHeroes();
			SetOldHeroes();
			secondsToNewHeroes = SecondsPerNewHeroUpdate();
		}
		else
		{
			SetOldHeroes();
		}
		// CompletedRun is cleared whenever the panel opens.
		CompletedRun = false;
		SetBeds();
		// When no ad is ready, both ad-based refresh buttons are hidden.
		if(!AdScript.AdReady())
		{
			transform.transform.Find("Frame").transform.Find("RefreshVisitorsButton").gameObject.SetActive(false);
			transform.transform.Find("Frame").transform.Find("RefreshHeroesButton").gameObject.SetActive(false);
		}
		// Below maxLevel the numeric level is shown; at or above it, "MAX" is shown.
		if(TavernLevel() < maxLevel)
		{
			transform.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Factory, Lv. " + TavernLevel();
		}
		else
		{
			transform.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Factory, Lv. MAX";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only displays the remaining time; secondsToNewHeroes is not changed here. At zero or
		// below, the timer is blanked and the second label announces new machines.
		if(secondsToNewHeroes > 0)
		{
			newHeroesTimerText.text = IdleNumber.FormatTimeB(secondsToNewHeroes);
			newHeroesTimerText2.text = newHeroesTimerText2Layout;
		}
		else
		{
			newHeroesTimerText.text = string.Empty;
			newHeroesTimerText2.text = "New Machines Next Visit!";
		}
	}
}
