/*
 * Runs a building panel that shows a rotating set of up to seven visiting beasts next to the
 * player's own beasts in pens. Static fields hold the four upgrade levels, the visitor array, the
 * owned list and the countdown, so every panel instance reads and writes the same state. Start
 * hides locked seats and labels the levels. It rolls a new visitor set through SetNewHeroes when
 * the countdown is at or below zero, then draws visitors with SetOldHeroes and pens with SetBeds.
 * The gem actions spend 5 gems or close and open the store, then redraw and save. Update only
 * displays secondsToNewHeroes; nothing in this class counts it down.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ForestScript : MonoBehaviour
{
	/// <summary>
	/// Start compares TavernLevel against this to title the panel; once the lowest upgrade reaches
	/// 4 the title reads "Lv. MAX".
	/// </summary>
	public static int maxLevel = 4;
	public static bool unlocked = false;
	/// <summary>
	/// All four upgrade levels start at 1. Bed level feeds MaxBeds, food sets the arrival interval,
	/// stool sets how many visitors are rolled, and drink caps the rolled starting level.
	/// </summary>
	public static int BedQuantityLevel = 1;
	public static int FoodLevel = 1;
	public static int StoolLevel = 1;
	public static int DrinkLevel = 1;
	/// <summary>
	/// Close sets this latch so the closing animation and Destroy run only once; nothing in this
	/// class sets it back to false.
	/// </summary>
	public static bool clicked = false;
	/// <summary>
	/// Countdown in seconds to the next visitor set. A value of zero or below makes the next Start
	/// roll a new set.
	/// </summary>
	public static float secondsToNewHeroes = 0;
	/// <summary>
	/// Both labels are looked up once in Start and rewritten every frame by Update.
	/// </summary>
	private Text newHeroesTimerText;
	private Text newHeroesTimerText2;
	// The second label's own text, shown again while the countdown runs.
	private string newHeroesTimerText2Layout;

	/// <summary>
	/// Seven entries indexed 0 to 6, one per Slot1 to Slot7, with null marking an empty seat. The
	/// array itself stays null until SetNewHeroes first runs.
	/// </summary>
	public static HeroData[] visitingHeroes = null;
	/// <summary>
	/// Owned beasts drawn into the pens; Start creates an empty list if it is still null, and
	/// SetOldHeroes and SetBeds both walk it.
	/// </summary>
	public static List<HeroData> Heroes = null;
	public static bool CompletedRun = false;

	public void ClickLeft()
	{
		Close();
		TownScript.GlobalClickBuilding("TavernPrefab");
	}

	/// <summary>
	/// The right arrow goes to the graveyard only once it is unlocked and otherwise falls back to
	/// the tavern, which is also where the left arrow goes.
	/// </summary>
	public void ClickRight()
	{
		Close();
		if (GraveyardScript.unlocked)
		{
			TownScript.GlobalClickBuilding("GraveyardPrefab");
		}
		else
		{
			TownScript.GlobalClickBuilding("TavernPrefab");
		}
	}

	/// <summary>
	/// Each bed level adds one pen, and levels 4 through 7 each add one more. Bed level 1 gives 2
	/// pens, level 3 gives 4, level 4 gives 1+4+1 = 6, and level 7 or above gives 1+7+4 = 12.
	/// </summary>
	public static int MaxBeds()
	{
		int bonus = 0;
		if (BedQuantityLevel >= 4)
		{
			bonus++;
		}
		if (BedQuantityLevel >= 5)
		{
			bonus++;
		}
		if (BedQuantityLevel >= 6)
		{
			bonus++;
		}
		if (BedQuantityLevel >= 7)
		{
			bonus++;
		}
		return 1 + BedQuantityLevel + bonus;
	}

	/// <summary>
	/// Returns seconds for each food level: level 2 gives 1560 and level 6 gives 750. Level 1, or
	/// any value outside 2 to 7, falls to the default 1800 seconds (30 minutes).
	/// </summary>
	public static float SecondsPerNewHeroUpdate()
	{
		if (FoodLevel == 2)
		{
			return 26f * 60f;
		}
		else if (FoodLevel == 3)
		{
			return 21f * 60f;
		}
		else if (FoodLevel == 4)
		{
			return 18f * 60f;
		}
		else if (FoodLevel == 5)
		{
			return 15f * 60f;
		}
		else if (FoodLevel == 6)
		{
			return 12.5f * 60f;
		}
		else if (FoodLevel == 7)
		{
			return 10f * 60f;
		}
		else
		{
			return 30f * 60f;
		}
	}

	/// <summary>
	/// Uses the same food-level table as SecondsPerNewHeroUpdate, so recovery time and visitor
	/// interval always match.
	/// </summary>
	public static float SecondsPerRecover()
	{
		if (FoodLevel == 2)
		{
			return 26f * 60f;
		}
		else if (FoodLevel == 3)
		{
			return 21f * 60f;
		}
		else if (FoodLevel == 4)
		{
			return 18f * 60f;
		}
		else if (FoodLevel == 5)
		{
			return 15f * 60f;
		}
		else if (FoodLevel == 6)
		{
			return 12.5f * 60f;
		}
		else if (FoodLevel == 7)
		{
			return 10f * 60f;
		}
		else
		{
			return 30f * 60f;
		}
	}

	/// <summary>
	/// With fewer than 5 gems the panel closes and the store opens instead. Otherwise 5 gems are
	/// taken, every owned beast's recovery timer is zeroed, and both panels are redrawn before
	/// saving.
	/// </summary>
	public void TryGemHeroRefresh()
	{
		if (!PrimaryData._gems.IsGreaterThanOrEqualTo(5d))
		{
			Close();
			GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
		}
		else
		{
			TextScript.ShowTempLabel("Thank you!  Your Beasts have recovered.", 2f);
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));

			foreach (HeroData hero in Heroes)
			{
				// Once every timer is zero, SetOldHeroes finds nothing recovering and hides the
				// hero-refresh buttons, and SetBeds drops the bed status icon.
				hero.secondsToRecover = 0;
			}
			SetOldHeroes();
			SetBeds();
			TownScript.SetResourceTextGlobal();
            new SaveData().Save();
		}
	}

	/// <summary>
	/// Follows the same gem check as TryGemHeroRefresh, but it rolls a whole new visitor set.
	/// Because SetNewHeroes restarts the countdown, paying also resets the wait.
	/// </summary>
	public void TryGem()
	{
		if (!PrimaryData._gems.IsGreaterThanOrEqualTo(5d))
		{
			Close();
			GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
		}
		else
		{
			TextScript.ShowTempLabel("Thank you!  New Beasts have arrived.", 2f);
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));
			SetNewHeroes();
			SetOldHeroes();
			SetBeds();
			TownScript.SetResourceTextGlobal();
            new SaveData().Save();
		}
	}

	/// <summary>
	/// Passes a key and this panel's object to the confirm dialog; ClickHeroRefreshGem does the
	/// same with the hero-refresh key.
	/// </summary>
	public void ClickGem()
	{
		GemConfirmScript.ShowConfirm("ForestVisitors", gameObject);
	}

	public void ClickHeroRefreshGem()
	{
		GemConfirmScript.ShowConfirm("ForestHeroes", gameObject);
	}

	/// <summary>
	/// The ad handlers pass the same pairing of key and this object to the AdScript on this panel.
	/// </summary>
	public void ClickAd()
	{
		transform.GetComponent<AdScript>().ShowAd("ForestVisitingHeroes", gameObject);
	}

	public void ClickHeroAd()
	{
		transform.GetComponent<AdScript>().ShowAd("ForestHeroes", gameObject);
	}

	///////////////////////
	// Forest - Begin
	///////////////////////

	public static int TavernLevel()
	{
		// The building level is the lowest of the four upgrades; for example bed 3, food 2, stool
		// 4 and drink 5 give level 2. That value is passed to RandomBeast and shown in the title.
		return Math.Min(BedQuantityLevel, Math.Min(FoodLevel, Math.Min(StoolLevel, DrinkLevel)));
	}

	public void ClickUpgrade()
	{
		// While an upgrade panel is open, further clicks are ignored, so this panel stays open
		// too.
		if (TavernUpgradeScript.open)
		{
			return; // prevent multiple upgrade panels
		}
		// The panel is parented to the Canvas with worldPositionStays false, so it keeps its
		// prefab layout. It is opened with the "Forest" key before this panel closes.
		GameObject panel = (GameObject)Instantiate(Resources.Load("TavernUpgradePrefab"));
		panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		panel.transform.GetComponent<TavernUpgradeScript>().SetData("Forest");
		Close();
	}

	/// <summary>
	/// The index is 1-based to match the Slot1 to Slot7 names and is shifted to 0-based for the
	/// array. The click is ignored if no set exists, the seat is empty, or a hero panel is already
	/// open.
	/// </summary>
	public void ClickVisitingHero(int index)
	{
		if ((visitingHeroes == null) ||
			(visitingHeroes[index - 1] == null) ||
			TownScript.heroClicked)
		{
			return;
		}
		// The shared flag is set before the hero panel is built, so a second click in the meantime
		// returns at the guard above.
		TownScript.heroClicked = true;
		HeroData hero = visitingHeroes[index - 1];
		GameObject panel = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		panel.transform.GetComponent<HeroPanelScript>().SetData(hero, -1);
		// Shows the hire and recruit buttons and marks the panel as forest-owned. It hands over
		// this building, the 0-based array index and the matching Slot object.
		panel.transform.Find("Frame").transform.Find("OneTimeHireButton").gameObject.SetActive(true);
		panel.transform.Find("Frame").transform.Find("RecruitButton").gameObject.SetActive(true);
		panel.transform.GetComponent<HeroPanelScript>().inForest = true;
		panel.transform.GetComponent<HeroPanelScript>().tavernBuildingObject = gameObject;
		panel.transform.GetComponent<HeroPanelScript>().tavernIndex = index - 1;
		panel.transform.GetComponent<HeroPanelScript>().tavernObject = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot" + index).gameObject;
	}

	public void Close()
	{
		if (clicked)
		{
			return;
		}
		clicked = true;
		// Sets the Close animation trigger, schedules destruction one second later, and clears the
		// town's clicked flag so other buildings respond again.
		transform.gameObject.GetComponent<Animator>().SetTrigger("Close");
		Destroy(gameObject, 1f);
		TownScript.objectClicked = false;
	}

	public void ClickBed()
	{
		// The four info handlers only show help text. Stools appear to the player as "Food Bowls"
		// and beds as "Pens".
		TextScript.ShowText("Pens", "Pens determine the number of permanent beasts you may have.");
	}

	public void ClickStool()
	{
		TextScript.ShowText("Food Bowls", "Food bowls determine the number of beasts that will arrive at each refresh.");
	}

	public void ClickFood()
	{
		TextScript.ShowText("Food", "Food determines how frequently new beasts will arrive.");
	}

	public void ClickDrink()
	{
		TextScript.ShowText("Drinks", "Drinks determine the maximum starting level for beasts.");
	}

	/// <summary>
	/// Restarts the countdown first, then fills a fresh seven-entry array. Seats 0 and 1 are always
	/// filled, and seat k (2 to 6) only when StoolLevel &gt; k-1. Stool level 1 gives 2 visitors,
	/// level 3 gives 4, and level 6 or more gives all 7.
	/// </summary>
	public static void SetNewHeroes()
	{
		secondsToNewHeroes = SecondsPerNewHeroUpdate();

		visitingHeroes = new HeroData[7];
		visitingHeroes[0] = HeroData.RandomBeast(TavernLevel(), true);
		visitingHeroes[1] = HeroData.RandomBeast(TavernLevel(), true);
		if (StoolLevel > 1)
		{
			visitingHeroes[2] = HeroData.RandomBeast(TavernLevel(), true);
		}
		if (StoolLevel > 2)
		{
			visitingHeroes[3] = HeroData.RandomBeast(TavernLevel(), true);
		}
		if (StoolLevel > 3)
		{
			visitingHeroes[4] = HeroData.RandomBeast(TavernLevel(), true);
		}
		if (StoolLevel > 4)
		{
			visitingHeroes[5] = HeroData.RandomBeast(TavernLevel(), true);
		}
		if (StoolLevel > 5)
		{
			visitingHeroes[6] = HeroData.RandomBeast(TavernLevel(), true);
		}

		foreach (HeroData hero in visitingHeroes)
		{
			if (hero != null)
			{
				if (!AlternateTimeline.HasTimeline(11))
				{
					// The upper bound passed to Next is DrinkLevel squared plus one, and Math.Max
					// lifts a 0 roll to 1; for example drink level 3 passes 10. When timeline 11
					// is present the roll is skipped and the beast keeps its level from
					// RandomBeast. Refresh runs in both cases.
					hero.LevelToLevel(Math.Max(1, PrimaryData.Rand.Next((DrinkLevel * DrinkLevel) + 1)));
				}
				hero.Refresh();
			}
		}
	}

	/// <summary>
	/// Needs visitingHeroes holding seven entries and Heroes non-null. Every stool placeholder is
	/// hidden first, then each slot is either drawn from its visitor or hidden with its stool shown
	/// instead.
	/// </summary>
	public void SetOldHeroes()
	{
		for (int i = 1; i < 8; i++)
		{
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool" + i).gameObject.SetActive(false);
		}

		Transform slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot1").transform;
		slot.gameObject.SetActive(true);
		// Seats 1 and 2 always show a stool when empty. The later seats show one only when
		// StoolLevel has unlocked them, so a locked seat shows nothing at all.
		if (visitingHeroes[0] == null)
		{
			slot.gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool1").gameObject.SetActive(true);
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[0].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[0].ClassName();
			// Stars come from HighLevel while the number shown is Level. HighLevel 9 gives no
			// stars, 10 gives " *", 30 gives " **" and 50 or more gives " ***".
			string stars = string.Empty;
			if (visitingHeroes[0].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[0].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[0].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[0].Level + stars;
		}

		slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot2").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[1] == null)
		{
			slot.gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool2").gameObject.SetActive(true);
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[1].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[1].ClassName();
			string stars = string.Empty;
			if (visitingHeroes[1].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[1].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[1].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[1].Level + stars;
		}

		slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot3").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[2] == null)
		{
			slot.gameObject.SetActive(false);
			// This check matches the SetNewHeroes condition for index 2, so "empty but unlocked"
			// and "locked" stay distinct; the later seats follow the same pattern one level higher
			// each.
			if (StoolLevel > 1)
			{
				transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool3").gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[2].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[2].ClassName();
			string stars = string.Empty;
			if (visitingHeroes[2].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[2].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[2].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[2].Level + stars;
		}

		slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot4").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[3] == null)
		{
			slot.gameObject.SetActive(false);
			if (StoolLevel > 2)
			{
				transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool4").gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[3].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[3].ClassName();
			string stars = string.Empty;
			if (visitingHeroes[3].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[3].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[3].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[3].Level + stars;
		}

		slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot5").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[4] == null)
		{
			slot.gameObject.SetActive(false);
			if (StoolLevel > 3)
			{
				transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool5").gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[4].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[4].ClassName();
			string stars = string.Empty;
			if (visitingHeroes[4].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[4].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[4].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[4].Level + stars;
		}

		slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot6").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[5] == null)
		{
			slot.gameObject.SetActive(false);
			if (StoolLevel > 4)
			{
				transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool6").gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[5].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[5].ClassName();
			string stars = string.Empty;
			if (visitingHeroes[5].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[5].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[5].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[5].Level + stars;
		}

		slot = transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot7").transform;
		slot.gameObject.SetActive(true);
		if (visitingHeroes[6] == null)
		{
			slot.gameObject.SetActive(false);
			if (StoolLevel > 5)
			{
				transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool7").gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[6].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = visitingHeroes[6].ClassName();
			string stars = string.Empty;
			if (visitingHeroes[6].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (visitingHeroes[6].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (visitingHeroes[6].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[6].Level + stars;
		}

		// When no owned beast is recovering, both hero-refresh buttons are hidden. This method
		// never shows them again.
		bool recovering = false;
		foreach (HeroData hero in Heroes)
		{
			if (hero.secondsToRecover > 0)
			{
				recovering = true;
				break;
			}
		}
		if (!recovering)
		{
			transform.Find("Frame").transform.Find("RefreshHeroesButton").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("RefreshHeroesGem").gameObject.SetActive(false);
		}
	}

	public void SetBeds()
	{
		// Existing bed prefabs are removed by name match, since instantiated copies carry a
		// suffix, and then MaxBeds fresh slots are rebuilt.
		Transform grid = transform.Find("Frame").transform.Find("OwnedHeroPanel").transform.Find("Grid").transform;

		foreach (Transform child in grid)
		{
			if (child.name.Contains("TavernBedPrefab"))
			{
				// Destroy takes effect at the end of the frame, so removing children inside this
				// foreach does not disturb the walk.
				Destroy(child.gameObject);
			}
		}

		for (int i = 0; i < MaxBeds(); i++)
		{
			GameObject newSlot = (GameObject)Instantiate(Resources.Load("TavernBedPrefab"));
			newSlot.transform.SetParent(grid, false);

			// The first Heroes.Count slots get a beast and the rest keep the empty bed image; for
			// example 4 pens and 2 beasts give 2 filled and 2 empty. Beasts beyond MaxBeds are not
			// drawn.
			if (Heroes.Count > i)
			{
				newSlot.transform.Find("BedImage").gameObject.SetActive(false);
				newSlot.transform.Find("Image").gameObject.SetActive(true);
				newSlot.transform.Find("textClass").gameObject.SetActive(true);
				newSlot.transform.Find("textLevel").gameObject.SetActive(true);
				newSlot.transform.Find("Button").gameObject.SetActive(true);

				newSlot.transform.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = Heroes[i].sprites[1];
				newSlot.transform.Find("textClass").transform.GetComponent<Text>().text = Heroes[i].ClassName();
				string stars = string.Empty;
				if (Heroes[i].HighLevel() >= 10)
				{
					stars = " *";
				}
				if (Heroes[i].HighLevel() >= 25)
				{
					stars += "*";
				}
				if (Heroes[i].HighLevel() >= 50)
				{
					stars += "*";
				}
				newSlot.transform.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + Heroes[i].Level + stars;
				newSlot.transform.GetComponent<TavernBedScript>().SetData(Heroes[i], gameObject);

				newSlot.transform.GetComponent<TavernBedScript>().inForest = true;

				// The status icon appears for a beast that is in the hero list, recovering or
				// training. Recovering wins over training, and a beast that is only listed keeps
				// the icon's default sprite.
				if (PrimaryData.HeroList().Contains(Heroes[i]) ||
					Heroes[i].secondsToRecover > 0 || Heroes[i].training)
				{
					newSlot.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(true);
					if (Heroes[i].secondsToRecover > 0)
					{
						newSlot.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Bed");
					}
					else if (Heroes[i].training)
					{
						newSlot.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/Attack");
					}
				}
			}
		}

		// Counts every owned beast, so the label can read above the limit, such as "Pens (5/4)".
		transform.Find("Frame").transform.Find("textBeds").transform.GetComponent<Text>().text = "Pens (" + Heroes.Count + "/" + (MaxBeds()) + ")";
	}

	///////////////////////
	// Forest - End
	///////////////////////

	void Start()
	{
		TavernScript.SetAllClicked(false);
        // With timeline 2 active, the arrows to neighbouring buildings are hidden.
        if (AlternateTimeline.HasTimeline(2))
        {
            transform.Find("LeftButton").gameObject.SetActive(false);
            transform.Find("RightButton").gameObject.SetActive(false);
        }

		if (Heroes == null)
		{
			Heroes = new List<HeroData>();
		}
		// Locked seats are hidden here, but SetOldHeroes below sets each slot's active state again
		// from visitingHeroes.
		if (StoolLevel < 5)
		{
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot7").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot6").gameObject.SetActive(false);
		}
		if (StoolLevel < 4)
		{
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot5").gameObject.SetActive(false);
		}
		if (StoolLevel < 3)
		{
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot4").gameObject.SetActive(false);
		}
		if (StoolLevel < 2)
		{
			transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot3").gameObject.SetActive(false);
		}

		newHeroesTimerText = transform.Find("Frame").transform.Find("textNewHeroes").transform.GetComponent<Text>();
		newHeroesTimerText2 = transform.Find("Frame").transform.Find("textNewHeroes (1)").transform.GetComponent<Text>();
		newHeroesTimerText2Layout = newHeroesTimerText2.text;
		transform.Find("Frame").transform.Find("StoolImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + StoolLevel;
		transform.Find("Frame").transform.Find("BedImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + BedQuantityLevel;
		transform.Find("Frame").transform.Find("FoodImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + FoodLevel;
		transform.Find("Frame").transform.Find("DrinkImage").transform.Find("Text").transform.GetComponent<Text>().text = "Lv. " + DrinkLevel;

		// At zero, including a fresh game, a set is rolled as the panel opens. The else branch
		// relies on visitingHeroes having been filled when the countdown was last set.
		if (secondsToNewHeroes <= 0)
		{
			SetNewHeroes();
			SetOldHeroes();
			secondsToNewHeroes = SecondsPerNewHeroUpdate();
		}
		else
		{
			SetOldHeroes();
		}

		CompletedRun = false;
		SetBeds();

		// Both ad buttons are hidden when no ad is ready.
		if (!AdScript.AdReady())
		{
			transform.Find("Frame").transform.Find("RefreshVisitorsButton").gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("RefreshHeroesButton").gameObject.SetActive(false);
		}

		// Levels 4, 5, 4 and 6 give TavernLevel 4, which is not below maxLevel, so the title shows
		// MAX.
		if (TavernLevel() < maxLevel)
		{
			transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Forest, Lv. " + TavernLevel();
		}
		else
		{
			transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Forest, Lv. MAX";
		}
	}

	private void Update()
	{
		// The timer label shows the formatted countdown and the second label its own text; at zero
		// the timer label is cleared and the message replaces the second label's text.
		if (secondsToNewHeroes > 0)
		{
			newHeroesTimerText.text = IdleNumber.FormatTimeB(secondsToNewHeroes);
			newHeroesTimerText2.text = newHeroesTimerText2Layout;
		}
		else
		{
			newHeroesTimerText.text = string.Empty;
            newHeroesTimerText2.text = "New Beasts Next Visit!";
		}
	}
}
