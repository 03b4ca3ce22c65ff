/*
 * Runs a dragon building panel that shows a rotating set of visiting dragons and the player's
 * owned dragons, all kept in static fields that outlive any one panel object. Four static levels
 * shape it: pens set how many owned dragons are shown, food sets the refresh interval, stools set
 * how many visitors arrive, and drinks set their starting level. Each new panel rebuilds its view
 * in Start, filling visitor slots through SetOldHeroes and pen entries through SetBeds. The gem
 * paths spend 5 gems, change the shared state, redraw both views, refresh the town's resource text
 * and save. Close plays an animation, then destroys the panel a second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NestScript : MonoBehaviour
{
	/// <summary>
	/// Closes this panel first so the town is free to open the other building; Close's static guard
	/// means only the first close of a panel takes effect.
	/// </summary>
	public void ClickLeft()
	{
		this.Close();
		TownScript.GlobalClickBuilding("FactoryPrefab");
	}

	public void ClickRight()
	{
		this.Close();
		TownScript.GlobalClickBuilding("TavernPrefab");
	}

	/// <summary>
	/// The pen count is the pen level itself, so level 3 gives three pen entries in SetBeds and a
	/// label of "/3".
	/// </summary>
	public static int MaxBeds()
	{
		return NestScript.BedQuantityLevel;
	}

	/// <summary>
	/// Maps FoodLevel to a refresh interval in seconds, shrinking from 1560 at level 2 to 600 at
	/// level 7; level 1 and any value outside 2 to 7 fall through to 1800. For example, FoodLevel 4
	/// gives 1080 seconds, or 18 minutes.
	/// </summary>
	public static float SecondsPerNewHeroUpdate()
	{
		if (NestScript.FoodLevel == 2)
		{
			return 1560f;
		}
		if (NestScript.FoodLevel == 3)
		{
			return 1260f;
		}
		if (NestScript.FoodLevel == 4)
		{
			return 1080f;
		}
		if (NestScript.FoodLevel == 5)
		{
			return 900f;
		}
		if (NestScript.FoodLevel == 6)
		{
			return 750f;
		}
		if (NestScript.FoodLevel == 7)
		{
			return 600f;
		}
		return 1800f;
	}

	/// <summary>
	/// Uses the same FoodLevel table as SecondsPerNewHeroUpdate, so recovery time and visitor
	/// interval move together when food is upgraded.
	/// </summary>
	public static float SecondsPerRecover()
	{
		if (NestScript.FoodLevel == 2)
		{
			return 1560f;
		}
		if (NestScript.FoodLevel == 3)
		{
			return 1260f;
		}
		if (NestScript.FoodLevel == 4)
		{
			return 1080f;
		}
		if (NestScript.FoodLevel == 5)
		{
			return 900f;
		}
		if (NestScript.FoodLevel == 6)
		{
			return 750f;
		}
		if (NestScript.FoodLevel == 7)
		{
			return 600f;
		}
		return 1800f;
	}

	/// <summary>
	/// With fewer than 5 gems, the panel closes and the store opens with no state changed.
	/// Otherwise 5 gems are taken and every owned dragon's recovery timer is zeroed, so the
	/// SetOldHeroes call below finds none recovering and hides both hero-refresh buttons.
	/// </summary>
	public void TryGemHeroRefresh()
	{
		if (!PrimaryData._gems.IsGreaterThanOrEqualTo(5.0))
		{
			this.Close();
			GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
			return;
		}
		TextScript.ShowTempLabel("Thank you!  Your Beasts have recovered.", 2f);
		PrimaryData._gems.SubtractNumber(new IdleNumber(5));
		foreach (HeroData heroData in NestScript.Heroes)
		{
			heroData.secondsToRecover = 0f;
		}
		this.SetOldHeroes();
		this.SetBeds();
		TownScript.SetResourceTextGlobal();
		new SaveData().Save();
	}

	/// <summary>
	/// Same gem gate as TryGemHeroRefresh, but it rolls a fresh visitor set through SetNewHeroes,
	/// which also restarts the countdown, and then redraws both views.
	/// </summary>
	public void TryGem()
	{
		if (!PrimaryData._gems.IsGreaterThanOrEqualTo(5.0))
		{
			this.Close();
			GameObject.Find("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
			return;
		}
		TextScript.ShowTempLabel("Thank you!  New Beasts have arrived.", 2f);
		PrimaryData._gems.SubtractNumber(new IdleNumber(5));
		NestScript.SetNewHeroes();
		this.SetOldHeroes();
		this.SetBeds();
		TownScript.SetResourceTextGlobal();
		new SaveData().Save();
	}

	/// <summary>
	/// The key and this game object are passed to the confirmation dialog; the dialog decides what
	/// it later calls on this object.
	/// </summary>
	public void ClickGem()
	{
		GemConfirmScript.ShowConfirm("NestVisitors", base.gameObject);
	}

	public void ClickHeroRefreshGem()
	{
		GemConfirmScript.ShowConfirm("NestHeroes", base.gameObject);
	}

	public void ClickAd()
	{
		base.transform.GetComponent<AdScript>().ShowAd("NestVisitingHeroes", base.gameObject);
	}

	public void ClickHeroAd()
	{
		base.transform.GetComponent<AdScript>().ShowAd("NestHeroes", base.gameObject);
	}

	/// <summary>
	/// Returns the lowest of the four upgrade levels. For example, pens 3, food 2, stools 4 and
	/// drinks 5 give 2.
	/// </summary>
	public static int TavernLevel()
	{
		int low = Math.Min(NestScript.BedQuantityLevel, NestScript.FoodLevel);
		low = Math.Min(low, NestScript.StoolLevel);
		return Math.Min(low, NestScript.DrinkLevel);
	}

	/// <summary>
	/// The static open flag stops a second upgrade panel from stacking on one already shown.
	/// SetParent with false keeps the prefab's own layout under the Canvas.
	/// </summary>
	public void ClickUpgrade()
	{
		if (TavernUpgradeScript.open)
		{
			return;
		}
		GameObject upgradePanel = UnityEngine.Object.Instantiate(Resources.Load("TavernUpgradePrefab")) as GameObject;
		upgradePanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		upgradePanel.transform.GetComponent<TavernUpgradeScript>().SetData("Nest");
		this.Close();
	}

	/// <summary>
	/// index is 1-based to match the Slot1 to Slot7 object names, so it must be 1 to 7; it is
	/// reduced by one for the array. The static heroClicked flag stops a second character panel
	/// from opening while one is up.
	/// </summary>
	public void ClickVisitingHero(int index)
	{
		if (NestScript.visitingHeroes == null)
		{
			return;
		}
		if (NestScript.visitingHeroes[index - 1] == null)
		{
			return;
		}
		if (TownScript.heroClicked)
		{
			return;
		}
		TownScript.heroClicked = true;
		HeroData heroData = NestScript.visitingHeroes[index - 1];
		GameObject panel = UnityEngine.Object.Instantiate(Resources.Load("Characters/CharacterPanelPrefab")) as GameObject;
		panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		panel.transform.GetComponent<HeroPanelScript>().SetData(heroData, -1);
		// Visitors get the hire and recruit buttons, which the character panel prefab otherwise
		// leaves hidden.
		panel.transform.Find("Frame").transform.Find("OneTimeHireButton").gameObject.SetActive(true);
		panel.transform.Find("Frame").transform.Find("RecruitButton").gameObject.SetActive(true);
		// These back-references tell the character panel that it came from this building, which
		// array entry it shows, and which slot object to update.
		panel.transform.GetComponent<HeroPanelScript>().inNest = true;
		panel.transform.GetComponent<HeroPanelScript>().tavernBuildingObject = base.gameObject;
		panel.transform.GetComponent<HeroPanelScript>().tavernIndex = index - 1;
		panel.transform.GetComponent<HeroPanelScript>().tavernObject = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot" + index).gameObject;
	}

	/// <summary>
	/// The static clicked flag turns repeated calls into no-ops, so the Close trigger and the
	/// Destroy are issued only once. Delaying Destroy by one second lets the close animation play,
	/// and clearing objectClicked lets the town accept clicks again.
	/// </summary>
	public void Close()
	{
		if (!NestScript.clicked)
		{
			NestScript.clicked = true;
			base.gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
			UnityEngine.Object.Destroy(base.gameObject, 1f);
			TownScript.objectClicked = false;
		}
	}

	public void ClickBed()
	{
		TextScript.ShowText("Pens", "Pens determine the number of permanent dragons you may have.");
	}

	public void ClickStool()
	{
		TextScript.ShowText("Food Bowls", "Food bowls determine the number of dragons that will arrive at each refresh.");
	}

	public void ClickFood()
	{
		TextScript.ShowText("Food", "Food determines how frequently new dragons will arrive.");
	}

	public void ClickDrink()
	{
		TextScript.ShowText("Drinks", "Drinks determine the maximum starting level for dragons.");
	}

	/// <summary>
	/// Restarts the countdown and replaces the visitor array with seven empty entries. Entry 0 is
	/// always filled, and entries 1 to 5 are filled only while StoolLevel exceeds the index. For
	/// example, StoolLevel 3 fills entries 0, 1 and 2 and leaves the rest null.
	/// </summary>
	public static void SetNewHeroes()
	{
		NestScript.secondsToNewHeroes = NestScript.SecondsPerNewHeroUpdate();
		NestScript.visitingHeroes = new HeroData[7];
		NestScript.visitingHeroes[0] = HeroData.RandomDragon(PrimaryData.dragonsBeaten, true);
		if (NestScript.StoolLevel > 1)
		{
			NestScript.visitingHeroes[1] = HeroData.RandomDragon(PrimaryData.dragonsBeaten, true);
		}
		if (NestScript.StoolLevel > 2)
		{
			NestScript.visitingHeroes[2] = HeroData.RandomDragon(PrimaryData.dragonsBeaten, true);
		}
		if (NestScript.StoolLevel > 3)
		{
			NestScript.visitingHeroes[3] = HeroData.RandomDragon(PrimaryData.dragonsBeaten, true);
		}
		if (NestScript.StoolLevel > 4)
		{
			NestScript.visitingHeroes[4] = HeroData.RandomDragon(PrimaryData.dragonsBeaten, true);
		}
		if (NestScript.StoolLevel > 5)
		{
			NestScript.visitingHeroes[5] = HeroData.RandomDragon(PrimaryData.dragonsBeaten, true);
		}
		foreach (HeroData heroData in NestScript.visitingHeroes)
		{
			if (heroData != null)
			{
				// When this timeline check passes, the random leveling is skipped. Otherwise the
				// argument to Next is DrinkLevel squared plus one, which is 10 at DrinkLevel 3,
				// and Math.Max lifts a draw of 0 to level 1.
				if (!AlternateTimeline.HasTimeline(11))
				{
					heroData.LevelToLevel(Math.Max(1, PrimaryData.Rand.Next(NestScript.DrinkLevel * NestScript.DrinkLevel + 1)));
				}
				heroData.Refresh();
			}
		}
	}

	/// <summary>
	/// Reads visitingHeroes[0] without a null check on the array, so SetNewHeroes must have run at
	/// least once before this is called.
	/// </summary>
	public void SetOldHeroes()
	{
		// All seven stool placeholders are hidden first, so that only empty seats the current
		// StoolLevel covers are re-shown below.
		for (int i = 1; i < 8; i++)
		{
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool" + i).gameObject.SetActive(false);
		}
		Transform slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot1").transform;
		slot.gameObject.SetActive(true);
		// An empty seat hides the dragon slot and shows a stool instead. Slot 1 shows its stool
		// whenever it is empty, while later slots show theirs only if StoolLevel reaches them.
		if (NestScript.visitingHeroes[0] == null)
		{
			slot.gameObject.SetActive(false);
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool1")
				.gameObject.SetActive(true);
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[0].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[0].ClassName();
			// Stars are added by HighLevel thresholds: 10 or more adds " *", 25 adds a second star
			// and 50 a third. For example, HighLevel 30 with Level 12 reads "Lv. 12 **".
			string stars = string.Empty;
			if (NestScript.visitingHeroes[0].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (NestScript.visitingHeroes[0].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (NestScript.visitingHeroes[0].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[0].Level + stars;
		}
		slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot2").transform;
		slot.gameObject.SetActive(true);
		if (NestScript.visitingHeroes[1] == null)
		{
			slot.gameObject.SetActive(false);
			if (NestScript.StoolLevel > 1)
			{
				base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool2")
					.gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[1].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[1].ClassName();
			string stars = string.Empty;
			if (NestScript.visitingHeroes[1].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (NestScript.visitingHeroes[1].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (NestScript.visitingHeroes[1].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[1].Level + stars;
		}
		slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot3").transform;
		slot.gameObject.SetActive(true);
		if (NestScript.visitingHeroes[2] == null)
		{
			slot.gameObject.SetActive(false);
			if (NestScript.StoolLevel > 2)
			{
				base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool3")
					.gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[2].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[2].ClassName();
			string stars = string.Empty;
			if (NestScript.visitingHeroes[2].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (NestScript.visitingHeroes[2].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (NestScript.visitingHeroes[2].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[2].Level + stars;
		}
		slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot4").transform;
		slot.gameObject.SetActive(true);
		if (NestScript.visitingHeroes[3] == null)
		{
			slot.gameObject.SetActive(false);
			if (NestScript.StoolLevel > 3)
			{
				base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool4")
					.gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[3].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[3].ClassName();
			string stars = string.Empty;
			if (NestScript.visitingHeroes[3].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (NestScript.visitingHeroes[3].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (NestScript.visitingHeroes[3].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[3].Level + stars;
		}
		slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot5").transform;
		slot.gameObject.SetActive(true);
		if (NestScript.visitingHeroes[4] == null)
		{
			slot.gameObject.SetActive(false);
			if (NestScript.StoolLevel > 4)
			{
				base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool5")
					.gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[4].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[4].ClassName();
			string stars = string.Empty;
			if (NestScript.visitingHeroes[4].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (NestScript.visitingHeroes[4].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (NestScript.visitingHeroes[4].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[4].Level + stars;
		}
		slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot6").transform;
		slot.gameObject.SetActive(true);
		if (NestScript.visitingHeroes[5] == null)
		{
			slot.gameObject.SetActive(false);
			if (NestScript.StoolLevel > 5)
			{
				base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool6")
					.gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[5].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[5].ClassName();
			string stars = string.Empty;
			if (NestScript.visitingHeroes[5].HighLevel() >= 10)
			{
				stars = " *";
			}
			if (NestScript.visitingHeroes[5].HighLevel() >= 25)
			{
				stars += "*";
			}
			if (NestScript.visitingHeroes[5].HighLevel() >= 50)
			{
				stars += "*";
			}
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[5].Level + stars;
		}
		slot = base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot7").transform;
		slot.gameObject.SetActive(true);
		if (NestScript.visitingHeroes[6] == null)
		{
			slot.gameObject.SetActive(false);
			if (NestScript.StoolLevel > 6)
			{
				base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("StoolPanel").transform.Find("Stool7")
					.gameObject.SetActive(true);
			}
		}
		else
		{
			slot.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.visitingHeroes[6].sprites[1];
			slot.Find("textClass").transform.GetComponent<Text>().text = NestScript.visitingHeroes[6].ClassName();
			slot.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.visitingHeroes[6].Level;
		}
		// This stops at the first owned dragon still recovering. If none are, both hero-refresh
		// buttons are hidden; nothing here turns them back on, so they stay hidden on this panel
		// until a new one opens.
		bool anyRecovering = false;
		foreach (HeroData hero in NestScript.Heroes)
		{
			if (hero.secondsToRecover > 0f)
			{
				anyRecovering = true;
				break;
			}
		}
		if (!anyRecovering)
		{
			base.transform.Find("Frame").transform.Find("RefreshHeroesButton").gameObject.SetActive(false);
			base.transform.Find("Frame").transform.Find("RefreshHeroesGem").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the pen grid: earlier bed entries are found by name, since Unity names instantiated
	/// clones after their prefab, and destroyed. Then MaxBeds entries are created, filling the
	/// first Heroes.Count with dragons and leaving the rest as empty beds.
	/// </summary>
	public void SetBeds()
	{
		Transform grid = base.transform.Find("Frame").transform.Find("OwnedHeroPanel").transform.Find("Grid")
			.transform;
		foreach (Transform child in grid)
		{
			if (child.name.Contains("TavernBedPrefab"))
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
		for (int i = 0; i < NestScript.MaxBeds(); i++)
		{
			GameObject bed = UnityEngine.Object.Instantiate(Resources.Load("TavernBedPrefab")) as GameObject;
			bed.transform.SetParent(grid, false);
			// Entries beyond the owned count keep the prefab's empty-bed look, because only filled
			// entries switch the bed image off and the dragon parts on.
			if (NestScript.Heroes.Count > i)
			{
				bed.transform.Find("BedImage").gameObject.SetActive(false);
				bed.transform.Find("Image").gameObject.SetActive(true);
				bed.transform.Find("textClass").gameObject.SetActive(true);
				bed.transform.Find("textLevel").gameObject.SetActive(true);
				bed.transform.Find("Button").gameObject.SetActive(true);
				bed.transform.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = NestScript.Heroes[i].sprites[1];
				bed.transform.Find("textClass").transform.GetComponent<Text>().text = NestScript.Heroes[i].ClassName();
				string stars = string.Empty;
				if (NestScript.Heroes[i].HighLevel() >= 10)
				{
					stars = " *";
				}
				if (NestScript.Heroes[i].HighLevel() >= 25)
				{
					stars += "*";
				}
				if (NestScript.Heroes[i].HighLevel() >= 50)
				{
					stars += "*";
				}
				bed.transform.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + NestScript.Heroes[i].Level + stars;
				// The bed entry gets the dragon and this panel, so a click on it can act on that
				// dragon from here.
				bed.transform.GetComponent<TavernBedScript>().SetData(NestScript.Heroes[i], base.gameObject);
				bed.transform.GetComponent<TavernBedScript>().inNest = true;
				// The status icon appears when the dragon is in the party list, recovering or
				// training. Recovering takes priority over training, and a dragon that is only in
				// the party keeps the prefab's default icon.
				if (PrimaryData.HeroList().Contains(NestScript.Heroes[i]) || NestScript.Heroes[i].secondsToRecover > 0f || NestScript.Heroes[i].training)
				{
					bed.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(true);
					if (NestScript.Heroes[i].secondsToRecover > 0f)
					{
						bed.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>()
							.sprite = Resources.Load<Sprite>("Icons/Bed");
					}
					else if (NestScript.Heroes[i].training)
					{
						bed.transform.Find("Image").transform.Find("StatusImage").transform.GetComponent<Image>()
							.sprite = Resources.Load<Sprite>("Icons/Attack");
					}
				}
			}
		}
		// The label counts all owned dragons against the pen count, e.g. "Pens (2/3)".
		base.transform.Find("Frame").transform.Find("textBeds").transform.GetComponent<Text>()
			.text = "Pens (" + NestScript.Heroes.Count + "/" + NestScript.MaxBeds() + ")";
	}

	/// <summary>
	/// Sets up the panel in order: make sure the owned list exists, hide slots the stool level
	/// doesn't cover, cache the timer labels, and write the four level texts. It then rolls
	/// visitors if the countdown has run out, builds the pens, and hides the ad buttons when no ad
	/// is ready.
	/// </summary>
	private void Start()
	{
		TavernScript.SetAllClicked(false);
		if (NestScript.Heroes == null)
		{
			NestScript.Heroes = new List<HeroData>();
		}
		// Slots are hidden from the top down. For example, StoolLevel 4 hides slots 5 to 7, and
		// StoolLevel 1 hides slots 2 to 7.
		if (NestScript.StoolLevel < 5)
		{
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot7")
				.gameObject.SetActive(false);
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot6")
				.gameObject.SetActive(false);
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot5")
				.gameObject.SetActive(false);
		}
		if (NestScript.StoolLevel < 4)
		{
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot4")
				.gameObject.SetActive(false);
		}
		if (NestScript.StoolLevel < 3)
		{
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot3")
				.gameObject.SetActive(false);
		}
		if (NestScript.StoolLevel < 2)
		{
			base.transform.Find("Frame").transform.Find("VisitingHeroPanel").transform.Find("Slot2")
				.gameObject.SetActive(false);
		}
		this.newHeroesTimerText = base.transform.Find("Frame").transform.Find("textNewHeroes").transform.GetComponent<Text>();
		this.newHeroesTimerText2 = base.transform.Find("Frame").transform.Find("textNewHeroes (1)").transform.GetComponent<Text>();
		// The second label's text from the prefab is cached here, so Update can put it back after
		// showing the arrival message.
		this.newHeroesTimerText2Layout = this.newHeroesTimerText2.text;
		base.transform.Find("Frame").transform.Find("StoolImage").transform.Find("Text")
			.transform.GetComponent<Text>().text = "Lv. " + NestScript.StoolLevel;
		base.transform.Find("Frame").transform.Find("BedImage").transform.Find("Text")
			.transform.GetComponent<Text>().text = "Lv. " + NestScript.BedQuantityLevel;
		base.transform.Find("Frame").transform.Find("FoodImage").transform.Find("Text")
			.transform.GetComponent<Text>().text = "Lv. " + NestScript.FoodLevel;
		base.transform.Find("Frame").transform.Find("DrinkImage").transform.Find("Text")
			.transform.GetComponent<Text>().text = "Lv. " + NestScript.DrinkLevel;
		// A countdown of zero, which is also the field's starting value, means visitors are due.
		// They are rolled before SetOldHeroes reads the array, and the countdown is set to a full
		// interval again.
		if (NestScript.secondsToNewHeroes <= 0f)
		{
			NestScript.SetNewHeroes();
			this.SetOldHeroes();
			NestScript.secondsToNewHeroes = NestScript.SecondsPerNewHeroUpdate();
		}
		else
		{
			this.SetOldHeroes();
		}
		// Cleared each time the panel opens.
		NestScript.CompletedRun = false;
		this.SetBeds();
		if (!AdScript.AdReady())
		{
			base.transform.Find("Frame").transform.Find("RefreshVisitorsButton").gameObject.SetActive(false);
			base.transform.Find("Frame").transform.Find("RefreshHeroesButton").gameObject.SetActive(false);
		}
		base.transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>()
			.text = "Dragon's Nest";
	}

	/// <summary>
	/// Only shows the countdown and never lowers it. While time remains, it shows the formatted
	/// time and the cached label; at zero or below, it clears the timer and shows the arrival
	/// message.
	/// </summary>
	private void Update()
	{
		if (NestScript.secondsToNewHeroes > 0f)
		{
			this.newHeroesTimerText.text = IdleNumber.FormatTimeB(NestScript.secondsToNewHeroes);
			this.newHeroesTimerText2.text = this.newHeroesTimerText2Layout;
			return;
		}
		this.newHeroesTimerText.text = string.Empty;
		this.newHeroesTimerText2.text = "New Beasts Next Visit!";
	}

	public static int maxLevel = 4;

	public static bool unlocked;

	/// <summary>
	/// Shared by every panel instance and set by Close, so once it is true, Close does nothing.
	/// </summary>
	public static bool clicked;

	/// <summary>
	/// All four levels start at 1, which means one pen, the 1800-second interval, a single visitor
	/// and a DrinkLevel-squared bound of 1.
	/// </summary>
	public static int BedQuantityLevel = 1;

	public static int FoodLevel = 1;

	public static int StoolLevel = 1;

	public static int DrinkLevel = 1;

	/// <summary>
	/// Starts at 0, so the first panel opened rolls visitors in Start.
	/// </summary>
	public static float secondsToNewHeroes = 0f;

	private Text newHeroesTimerText;

	private Text newHeroesTimerText2;

	// The second label's own text, shown again while the countdown runs.
	private string newHeroesTimerText2Layout;

	/// <summary>
	/// Seven visitor seats, where a null entry is an empty seat; it is filled by SetNewHeroes and
	/// read by SetOldHeroes and ClickVisitingHero.
	/// </summary>
	public static HeroData[] visitingHeroes;

	/// <summary>
	/// The owned dragons, created empty in Start if null. Its order sets which pen each dragon
	/// fills in SetBeds.
	/// </summary>
	public static List<HeroData> Heroes;

	public static bool CompletedRun;
}
