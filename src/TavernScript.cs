/*
 * Runs the tavern screen, where visiting heroes are offered for recruitment and recruited heroes
 * are shown in beds. The static fields hold the tavern state across screen instances: the four
 * upgrade levels, the recruited list, the seven visitor slots and the countdown to the next
 * visitors. Start builds the screen from that state and may first roll a new set of visitors
 * through SetNewHeroes. SetOldHeroes and SetBeds then redraw the screen from the static data, and
 * gem and ad handlers call them again after changing it. A tutorial flag, clickBlocked, gates most
 * clicks until the recruit tutorial has been seen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

public class TavernScript : MonoBehaviour
{

	/// <summary>
	/// Set once Close starts the close animation, so repeated close clicks do not trigger it again;
	/// SetAllClicked(false) in Start clears it for the next instance.
	/// </summary>
	public static bool clicked;
	/// <summary>
	/// Static so the countdown survives the screen being destroyed; Start rolls new visitors when
	/// it is at or below zero.
	/// </summary>
	public static float secondsToNewHeroes;
	Text newHeroesTimerText;
	Text newHeroesTimerText2;
	// The second label's own text, shown again while the countdown runs.
	string newHeroesTimerText2Layout;

	/// <summary>
	/// Holds seven visitor slots, and a null entry is an empty seat; ClickVisitingHero uses 1-based
	/// slot numbers into it.
	/// </summary>
	public static HeroData[] visitingHeroes;
	/// <summary>
	/// Holds the recruited heroes. Start creates it when it is null, before SetOldHeroes and
	/// SetBeds iterate it.
	/// </summary>
	public static List<HeroData> Heroes;
	/// <summary>
	/// Read once by Start and then cleared, so the fallback visitor after a run is added at most
	/// once per completed run.
	/// </summary>
	public static bool CompletedRun;
	/// <summary>
	/// While true, ad, upgrade and hero clicks are ignored, except that a hero click is allowed
	/// while the recruit tutorial is still unseen.
	/// </summary>
	public static bool clickBlocked;

	/// <summary>
	/// Once TavernLevel() reaches this value, the title shows "MAX" instead of a number.
	/// </summary>
	public static int maxLevel = 4;

	public static int BedQuantityLevel = 1;
	public static int FoodLevel = 1;
	public static int StoolLevel = 1;
	public static int DrinkLevel = 1;

	/// <summary>
	/// Closes the tavern and opens the first unlocked building in the order Nest, Factory,
	/// Graveyard, falling back to the Forest.
	/// </summary>
	public void ClickLeft()
	{
		Close ();
		if (NestScript.unlocked) {
			TownScript.GlobalClickBuilding("NestPrefab");
		} else if (FactoryScript.Unlocked) {
			TownScript.GlobalClickBuilding ("FactoryPrefab");
		} else if (GraveyardScript.unlocked) {
			TownScript.GlobalClickBuilding ("GraveyardPrefab");
		} else {
			TownScript.GlobalClickBuilding("ForestPrefab");
		}
		
	}
	public void ClickRight()
	{
		Close ();
		TownScript.GlobalClickBuilding ("ForestPrefab");
	}

	/// <summary>
	/// Maps FoodLevel to the visitor refresh interval in seconds. Levels 2 to 7 shorten it, and any
	/// other value, including level 1, gives 1800.
	/// </summary>
	public static float SecondsPerNewHeroUpdate()
	{
		if(FoodLevel == 2)
		{
			//30 * 52 = 1560
			return 1560;
		}
		if(FoodLevel == 3)
		{
			//30 * 42 = 1260
			return 1260;
		}
		if(FoodLevel == 4)
		{
			//30 * 36 = 1080
			return 1080;
		}
		if(FoodLevel == 5)
		{
			//30 * 30 = 900
			return 900;
		}
		if(FoodLevel == 6)
		{
			//30 * 25 = 750
			return 750;
		}
		if(FoodLevel == 7)
		{
			//30 * 20 = 600
			return 600;
		}
		//30 * 60 = 1800
		return 1800;
	}

    /// <summary>
    /// Gives one bed per level plus one, and one extra bed for each of levels 4 to 7 reached. For
    /// example, level 1 gives 2 beds, level 4 gives 1+4+1 = 6, and level 7 gives 1+7+4 = 12.
    /// </summary>
    public static int MaxBeds()
    {
        int bonus = 0;

        if(BedQuantityLevel >= 4)
            bonus++;
        if (BedQuantityLevel >= 5)
            bonus++;
        if (BedQuantityLevel >= 6)
            bonus++;
        if (BedQuantityLevel >= 7)
            bonus++;

        return 1 + BedQuantityLevel + bonus;
    }

	/// <summary>
	/// Uses the same FoodLevel table as SecondsPerNewHeroUpdate, with 1800 for any level outside 2
	/// to 7.
	/// </summary>
	public static float SecondsPerRecover()
	{
		if(FoodLevel == 2)
		{
			//30 * 52 = 1560
			return 1560;
		}
		if(FoodLevel == 3)
		{
			//30 * 42 = 1260
			return 1260;
		}
		if(FoodLevel == 4)
		{
			//30 * 36 = 1080
			return 1080;
		}
		if(FoodLevel == 5)
		{
			//30 * 30 = 900
			return 900;
		}
		if(FoodLevel == 6)
		{
			//30 * 25 = 750
			return 750;
		}
		if(FoodLevel == 7)
		{
			//30 * 20 = 600
			return 600;
		}
		//30 * 60 = 1800
		return 1800;
	}

	/// <summary>
	/// Costs 5 gems. Without enough gems it closes the tavern and opens the store instead, with no
	/// charge. Otherwise it clears every recruited hero's recovery timer, redraws both panels,
	/// updates the resource display and saves.
	/// </summary>
	public void TryGemHeroRefresh()
	{
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(5))
		{
			Close();
			GameObject.Find ("Canvas").transform.GetComponent<TownScript>().ClickIAPStore();
			return;
		}
		TextScript.ShowTempLabel("Thank you!  Your Heroes have recovered.", 2f);
		PrimaryData._gems.SubtractNumber(new IdleNumber(5));
		foreach(HeroData hd in Heroes)
		{
			hd.secondsToRecover = 0;
		}
		SetOldHeroes ();
		SetBeds ();
		TownScript.SetResourceTextGlobal ();
		new SaveData ().Save ();
	}

	/// <summary>
	/// Rerolls the visitors for 5 gems, or opens the store when gems are short. SetNewHeroes also
	/// restarts the refresh countdown.
	/// </summary>
	public void TryGem()
	{
		if(!PrimaryData._gems.IsGreaterThanOrEqualTo(5))
		{
			Close();
			GameObject.Find ("Canvas").transform.GetComponent<TownScript> ().ClickIAPStore ();
			return;
		}
		TextScript.ShowTempLabel("Thank you!  New Heroes have arrived.", 2f);
		PrimaryData._gems.SubtractNumber(new IdleNumber(5));
		SetNewHeroes ();
		SetOldHeroes ();
		SetBeds ();
		TownScript.SetResourceTextGlobal ();
		new SaveData ().Save ();
	}

	/// <summary>
	/// Passes this tavern object and the "TavernVisitors" key to the gem confirmation.
	/// </summary>
	public void ClickGem()
	{
		GemConfirmScript.ShowConfirm ("TavernVisitors", this.gameObject);
	}

	public void ClickHeroRefreshGem()
	{
		GemConfirmScript.ShowConfirm ("TavernHeroes", this.gameObject);
	}
	
	public void ClickHelp()
	{
		TextScript.ShowText ("The Tavern", "The Tavern is where you'll recruit your first Heroes!  Visitors will arrive, and you can either recruit them permanently for gold, or take them along as guests.\n\nYou can upgrade various components within your Tavern.  Once all Tavern upgrades have reached a new level, you might attract new, different Heroes to recruit.");
	}
	
	/// <summary>
	/// Passes this tavern object and a key naming what the ad should refresh; it does nothing while
	/// the tutorial block is on.
	/// </summary>
	public void ClickAd()
	{
		if(clickBlocked)
			return;
		this.transform.GetComponent<AdScript> ().ShowAd ("TavernVisitingHeroes", this.gameObject);
	}

	public void ClickHeroAd()
	{
		if(clickBlocked)
			return;
		this.transform.GetComponent<AdScript> ().ShowAd ("TavernHeroes", this.gameObject);
	}
	
	/// <summary>
	/// The tavern level is the lowest of the four upgrade levels. For example, stools 3, beds 2,
	/// food 4 and drinks 3 give level 2.
	/// </summary>
	public static int TavernLevel()
	{
		return Math.Min(Math.Min(Math.Min(StoolLevel, BedQuantityLevel), FoodLevel),DrinkLevel);
	}
	
	/// <summary>
	/// Does nothing during the tutorial block or while an upgrade panel is already open. Otherwise
	/// it opens the upgrade panel under the Canvas and closes the tavern.
	/// </summary>
	public void ClickUpgrade()
	{
		if(clickBlocked)
			return;
		if(TavernUpgradeScript.open)
			return;
		GameObject upgradePanel = (GameObject)Instantiate(Resources.Load("TavernUpgradePrefab"));
		upgradePanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		Close ();
	}

	/// <summary>
	/// The index is the 1-based slot number; the array entry is index - 1.
	/// </summary>
	public void ClickVisitingHero(int index)
	{
		// During the first tavern tutorial this click is the intended step, so the block is
		// lifted. Once the recruit tutorial has been seen, a blocked click is ignored.
		if(clickBlocked)
		{
			if(!StoryScript.TutorialsShown[StoryScript.HERO_RECRUIT_TUTORIAL])
			{
				clickBlocked = false;
				TextScript.RemoveTutorialTarget();
			}
			else
			{
				return;
			}
		}
		if(visitingHeroes == null)
			return;
		if(visitingHeroes[index - 1] == null)
			return;
		// The shared heroClicked flag keeps a second hero panel from opening while one is already
		// up.
		if(TownScript.heroClicked)
			return;
		TownScript.heroClicked = true;
		HeroData hd = visitingHeroes [index - 1];
		GameObject charPanel = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		charPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		HeroPanelScript hps = charPanel.transform.GetComponent<HeroPanelScript> ();
		hps.SetData (hd, -1);
		charPanel.transform.Find ("Frame").Find ("OneTimeHireButton").gameObject.SetActive (true);
		charPanel.transform.Find ("Frame").Find ("RecruitButton").gameObject.SetActive (true);
		charPanel.transform.GetComponent<HeroPanelScript> ().inTavern = true;
		charPanel.transform.GetComponent<HeroPanelScript> ().tavernBuildingObject = this.gameObject;
		// The panel gets the 0-based array index and the slot object so it can refer back to this
		// visitor.
		charPanel.transform.GetComponent<HeroPanelScript> ().tavernIndex = index - 1;
		charPanel.transform.GetComponent<HeroPanelScript> ().tavernObject = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot" + index).gameObject;
		clickBlocked = false;
		// Selecting a visitor marks the tavern tutorial as done, so Start will not show it again.
		StoryScript.TutorialsShown [StoryScript.TAVERN_TUTORIAL] = true;
	}

	/// <summary>
	/// Plays the close sound even when the close is then refused.
	/// </summary>
	public void Close()
	{
		SoundEffectScript.PlayClose();
		// While the tutorial block is on and the recruit tutorial is unseen, closing is refused.
		// After it has been seen, the block is lifted and the next tutorial step points the player
		// at the town map, blocking the town on "Map".
		if(clickBlocked)
		{
			if(!StoryScript.TutorialsShown[StoryScript.HERO_RECRUIT_TUTORIAL])
			{
				return;
			}
			else
			{
				clickBlocked = false;
				TextScript.RemoveTutorialTarget();
			}
			GameObject textPanel = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
			textPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
			textPanel.transform.GetComponent<TextScript> ().SetTutorialText ("Later, you'll want to construct buildings, and manage your Heroes.  For now, let's tap the Map.", GameObject.Find("Canvas").transform.Find("MapButton").gameObject);
				TownScript.clickBlocked = true;
				TownScript.clickBlockBuilding = "Map";
		}
		if(!clicked)
		{
			clicked = true;
			// The object is destroyed one second after the Close animation trigger, which leaves
			// the animation time to play.
			this.gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
			Destroy(this.gameObject, 1.0f);
			// Clears the town's open-building flag so another building can be opened.
			TownScript.objectClicked = false;
		}
	}

	#region Click Traits
	
	public void ClickBed()
	{
		TextScript.ShowText ("Beds", "Beds determine the number of permanent recruits you may have.");
	}
	
	public void ClickStool()
	{
		TextScript.ShowText ("Stools & Tables", "Stools and Tables determine the number of visitors that will arrive at each refresh.\n\nIn the beginning, new guests will arrive after each completed run.");
	}
	
	public void ClickFood()
	{
		TextScript.ShowText ("Food", "Food determines how frequently new visitors will arrive.");
	}
	
	public void ClickDrink()
	{
		TextScript.ShowText ("Drinks", "Drinks determine the maximum starting level for visitors.");
	}
	#endregion

	/// <summary>
	/// Replaces all seven slots with a fresh array and restarts the countdown. Slots 0 and 1 are
	/// always filled, and slot k from 2 up is filled when StoolLevel &gt; k-1, so StoolLevel 3
	/// fills slots 0 to 3.
	/// </summary>
	public static void SetNewHeroes()
	{
		secondsToNewHeroes = SecondsPerNewHeroUpdate();
		visitingHeroes = new HeroData [7];
		visitingHeroes [0] = HeroData.RandomHero (TavernLevel (), true);
		visitingHeroes [1] = HeroData.RandomHero (TavernLevel (), true);
		if(StoolLevel > 1)
			visitingHeroes [2] = HeroData.RandomHero (TavernLevel (), true);
		if(StoolLevel > 2)
			visitingHeroes [3] = HeroData.RandomHero (TavernLevel (), true);
		if(StoolLevel > 3)
			visitingHeroes [4] = HeroData.RandomHero (TavernLevel (), true);
		if(StoolLevel > 4)
			visitingHeroes [5] = HeroData.RandomHero (TavernLevel (), true);
		if(StoolLevel > 5)
			visitingHeroes [6] = HeroData.RandomHero (TavernLevel (), true);
		// Each new visitor is raised to a random level between 1 and DrinkLevel squared. For
		// example, DrinkLevel 2 passes 5 to Rand.Next, and a draw of 0 becomes level 1 through
		// Math.Max. This is skipped when AlternateTimeline.HasTimeline(11) is true, and every
		// visitor is refreshed either way.
		foreach(HeroData hd in visitingHeroes)
		{
			if(hd != null)
			{
				if(!AlternateTimeline.HasTimeline(11))
				{
					hd.LevelToLevel (Math.Max(1,PrimaryData.Rand.Next (DrinkLevel*DrinkLevel+1)));
				}
				hd.Refresh ();
			}
		}
	}

	/// <summary>
	/// Redraws the seven visitor slots from visitingHeroes, so it needs that array set with at
	/// least seven entries. All stool placeholders are hidden first. An empty slot shows its stool
	/// only if the stool level has unlocked that seat, and slots 1 and 2 always count as unlocked.
	/// </summary>
	public void SetOldHeroes()
	{
		for(int i = 1; i < 8; i++)
		{
			transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool"+i).gameObject.SetActive(false);
		}
		// Each slot is reactivated before it is checked, which overrides the seat hiding done in
		// Start; an empty slot is switched off again.
		Transform slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot1").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [0] == null)
		{
			slot.gameObject.SetActive(false);
			transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool1").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[0].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[0].ClassName();
			string t = string.Empty;
			// Stars follow HighLevel: 10 or more adds " *", 25 adds a second star, and 50 a third.
			// For example, HighLevel 30 gives "Lv. 5 **" for a level 5 hero.
			if(visitingHeroes [0].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [0].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [0].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[0].Level + t;
		}

		slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot2").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [1] == null)
		{
			slot.gameObject.SetActive(false);
			transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool2").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[1].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[1].ClassName();
			string t = string.Empty;
			if(visitingHeroes [1].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [1].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [1].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[1].Level + t;
		}

		slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot3").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [2] == null)
		{
			slot.gameObject.SetActive(false);
			// Same seat rule as SetNewHeroes: slot 3 exists from StoolLevel 2, and each later slot
			// needs one more stool level.
			if(StoolLevel > 1)
				transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool3").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[2].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[2].ClassName();
			string t = string.Empty;
			if(visitingHeroes [2].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [2].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [2].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[2].Level + t;
		}

		slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot4").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [3] == null)
		{
			slot.gameObject.SetActive(false);
			if(StoolLevel > 2)
				transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool4").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[3].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[3].ClassName();
			string t = string.Empty;
			if(visitingHeroes [3].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [3].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [3].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[3].Level + t;
		}

		slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot5").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [4] == null)
		{
			slot.gameObject.SetActive(false);
			if(StoolLevel > 3)
				transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool5").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[4].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[4].ClassName();
			string t = string.Empty;
			if(visitingHeroes [4].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [4].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [4].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[4].Level + t;
		}

		slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot6").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [5] == null)
		{
			slot.gameObject.SetActive(false);
			if(StoolLevel > 4)
				transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool6").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[5].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[5].ClassName();
			string t = string.Empty;
			if(visitingHeroes [5].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [5].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [5].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[5].Level + t;
		}

		slot = transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot7").transform;
		slot.gameObject.SetActive(true);
		if(visitingHeroes [6] == null)
		{
			slot.gameObject.SetActive(false);
			if(StoolLevel > 5)
				transform.Find("Frame").Find("VisitingHeroPanel").Find("StoolPanel").Find("Stool7").gameObject.SetActive(true);
		}
		else
		{
			slot.Find ("Image").Find("Image").transform.GetComponent<Image>().sprite = visitingHeroes[6].sprites[1];
			slot.Find ("textClass").transform.GetComponent<Text>().text = visitingHeroes[6].ClassName();
			string t = string.Empty;
			if(visitingHeroes [6].HighLevel () >= 10)
				t = " *";
			if(visitingHeroes [6].HighLevel () >= 25)
				t += "*";
			if(visitingHeroes [6].HighLevel () >= 50)
				t += "*";
			slot.Find ("textLevel").transform.GetComponent<Text>().text = "Lv. " + visitingHeroes[6].Level + t;
		}

		// The refresh-heroes buttons are hidden only when no hero needs recovery.
		bool anyRecovering = false;
		foreach(HeroData h in TavernScript.Heroes)
		{
			if(h.secondsToRecover > 0)
			{
				anyRecovering = true;
				break;
			}
		}
		// This only hides the buttons. Nothing here shows them again, and Start also hides the ad
		// button when no ad is ready.
		if(!anyRecovering)
		{
			transform.Find("Frame").Find("RefreshHeroesButton").gameObject.SetActive(false);
			transform.Find("Frame").Find("RefreshHeroesGem").gameObject.SetActive(false);
		}
	}



	/// <summary>
	/// Rebuilds the bed grid: it removes old bed instances, then creates MaxBeds() beds and fills
	/// the first Heroes.Count of them in list order.
	/// </summary>
	public void SetBeds()
	{
		Transform grid = transform.Find("Frame").Find("OwnedHeroPanel").Find("Grid").transform;
		foreach(Transform child in grid)
		{
			// Instantiated beds carry the prefab name with Unity's "(Clone)" suffix, so the
			// Contains match removes only beds and leaves other children of the grid.
			if(child.name.Contains("TavernBedPrefab"))
				GameObject.Destroy(child.gameObject);
		}
		for(int i = 0; i < MaxBeds(); i++)
		{

			GameObject bed = (GameObject)Instantiate(Resources.Load("TavernBedPrefab"));
			bed.transform.SetParent(grid, false);
			// Beds beyond the hero count keep the prefab's empty-bed look. Heroes beyond MaxBeds()
			// get no bed, but they still count in the label.
			if(Heroes.Count > i)
			{
				bed.transform.Find("BedImage").gameObject.SetActive(false);
				bed.transform.Find("Image").gameObject.SetActive(true);
				bed.transform.Find("textClass").gameObject.SetActive(true);
				bed.transform.Find("textLevel").gameObject.SetActive(true);
				bed.transform.Find("Button").gameObject.SetActive(true);
				bed.transform.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = Heroes[i].sprites[1];
				bed.transform.Find("textClass").transform.GetComponent<Text>().text = Heroes[i].ClassName();
				string t = string.Empty;
				if(Heroes[i].HighLevel () >= 10)
					t = " *";
				if(Heroes[i].HighLevel () >= 25)
					t += "*";
				if(Heroes[i].HighLevel () >= 50)
					t += "*";
				bed.transform.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + Heroes[i].Level + t;
				bed.transform.GetComponent<TavernBedScript>().SetData(Heroes[i], this.gameObject);
				// A status icon appears for heroes in PrimaryData.HeroList(), recovering heroes or
				// heroes in training. Recovery takes precedence (Bed icon) over training (Attack
				// icon), and otherwise the prefab's own sprite is kept.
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

		// Shows the number of heroes against capacity, for example "Beds (3/4)".
		transform.Find("Frame").Find("textBeds").transform.GetComponent<Text>().text = "Beds (" + Heroes.Count + "/" + MaxBeds() + ")";
	}

	/// <summary>
	/// Resets the close guards of the tavern and of the four buildings reachable from it together.
	/// </summary>
	public static void SetAllClicked(bool c)
	{
		clicked = c;
		ForestScript.clicked = c;
		FactoryScript.clicked = c;
		GraveyardScript.clicked = c;
		NestScript.clicked = c;
	}

	/// <summary>
	/// Order matters here: Heroes must exist and the timer labels must be cached before the redraws
	/// and Update use them.
	/// </summary>
	void Start ()
	{
		SetAllClicked (false);
		// The side buttons lead to other buildings, so they stay hidden until the Forest is
		// unlocked.
		if(!ForestScript.unlocked)
		{
			this.transform.Find("LeftButton").gameObject.SetActive(false);
			this.transform.Find("RightButton").gameObject.SetActive(false);
		}
		if (Heroes == null) {
			Heroes = new List<HeroData> ();
		}
		if(StoolLevel < 5)
		{
			transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot7").gameObject.SetActive(false);
			transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot6").gameObject.SetActive(false);
		}
		if(StoolLevel < 4)
		{
			transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot5").gameObject.SetActive(false);
		}
		if(StoolLevel < 3)
		{
			transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot4").gameObject.SetActive(false);
		}
		if(StoolLevel < 2)
		{
			transform.Find("Frame").Find("VisitingHeroPanel").Find("Slot3").gameObject.SetActive(false);
		}
		transform.Find("Frame").Find("StoolImage").Find("Text").transform.GetComponent<Text>().text = "Lv. " + StoolLevel;
		transform.Find("Frame").Find("BedImage").Find("Text").transform.GetComponent<Text>().text = "Lv. " + BedQuantityLevel;
		transform.Find("Frame").Find("FoodImage").Find("Text").transform.GetComponent<Text>().text = "Lv. " + FoodLevel;
		transform.Find("Frame").Find("DrinkImage").Find("Text").transform.GetComponent<Text>().text = "Lv. " + DrinkLevel;
		
		newHeroesTimerText = transform.Find("Frame").Find("textNewHeroes").transform.GetComponent<Text> ();
		newHeroesTimerText2 = transform.Find("Frame").Find("textNewHeroes (1)").transform.GetComponent<Text> ();
		// The second label's text is kept as placed in the scene so Update can restore it after
		// showing the arrival message.
		newHeroesTimerText2Layout = newHeroesTimerText2.text;

		// After a completed run, if no visitor is seated and every recruited hero is still
		// recovering, one random visitor is put in slot 0 so the player has someone to pick.
		if(CompletedRun && visitingHeroes != null)
		{
			bool anyVisiting = false;
			for(int i = 0; i < visitingHeroes.Length; i++)
			{
				if(visitingHeroes[i] != null)
					anyVisiting = true;
			}
			foreach(HeroData h in Heroes)
			{
				if(h.secondsToRecover <= 0)
					anyVisiting = true;
			}
			if(!anyVisiting)
			{
				visitingHeroes [0] = HeroData.RandomHero (TavernLevel (), true);
				SetOldHeroes ();
			}
		}
		
		// An expired countdown rolls a full new set of visitors; otherwise the existing visitors
		// are only redrawn.
		if(secondsToNewHeroes <= 0)
		{
			SetNewHeroes ();
			SetOldHeroes ();
			secondsToNewHeroes = SecondsPerNewHeroUpdate ();
		}
		else
		{
			SetOldHeroes ();
		}
		CompletedRun = false;
		SetBeds();

		if(!AdScript.AdReady())
		{
			this.transform.Find("Frame").Find("RefreshVisitorsButton").gameObject.SetActive(false);
			this.transform.Find("Frame").Find("RefreshHeroesButton").gameObject.SetActive(false);
		}

		bool anyRecovering = false;
		foreach(HeroData h in Heroes)
		{
			if(h.secondsToRecover > 0)
			{
				anyRecovering = true;
				break;
			}
		}

		// The title shows the lowest upgrade level, or "MAX" once it reaches maxLevel, which is 4.
		if(TavernLevel() < maxLevel)
		{
			transform.Find("Frame").Find("TextTitle").transform.GetComponent<Text>().text = "Tavern, Lv. " + TavernLevel();
		}
		else
		{
			transform.Find("Frame").Find("TextTitle").transform.GetComponent<Text>().text = "Tavern, Lv. MAX";
		}

		// On the first visit the tutorial text appears and the tavern is blocked, leaving only a
		// visitor click to move it on.
		if(!StoryScript.TutorialsShown[StoryScript.TAVERN_TUTORIAL])
		{
				GameObject textPanel = (GameObject)Instantiate(Resources.Load("SpeakerTextPrefab"));
				textPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
				textPanel.transform.GetComponent<TextScript> ().SetTutorialText ("Here you'll find visiting Heroes to either Recruit or add as temporary Guests.  Select a Hero.", null);
				TavernScript.clickBlocked = true;
				StoryScript.TutorialsShown[StoryScript.FIRST_TUTORIAL] = true;
		}
	}

	/// <summary>
	/// Only displays the countdown and never changes it. Above zero it shows the formatted time
	/// under the second label's saved text; at zero or below it shows that new heroes arrive on the
	/// next visit, which matches Start's refresh rule.
	/// </summary>
	void Update()
	{
		if(secondsToNewHeroes > 0)
		{
			newHeroesTimerText.text = IdleNumber.FormatTimeB (secondsToNewHeroes);
			newHeroesTimerText2.text = newHeroesTimerText2Layout;
		}
		else
		{
			newHeroesTimerText.text = string.Empty;
			newHeroesTimerText2.text = "New Heroes Next Visit!";
		}
	}
}
