/*
 * Runs the graveyard panel, where the player sees visiting undead they can recruit and the coffins
 * that hold their own undead. The upgrade levels, owned list, visitor array and refresh countdown
 * are all static, so they outlive each panel instance. Start builds the whole view from that state
 * and rolls new visitors if the countdown has run out. Update only reads the countdown. The gem
 * actions spend five gems, redraw through SetNewHeroes, SetOldHeroes and SetBeds, and then save.
 * Ad and gem buttons hand this panel's gameObject to AdScript or GemConfirmScript along with a key
 * naming the purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GraveyardScript : MonoBehaviour
{

    public static bool unlocked = false;
	/// <summary>
	/// Static latch for Close, so the close animation and Destroy run only once. Nothing in this
	/// class sets it back to false.
	/// </summary>
	public static bool clicked = false;
	/// <summary>
	/// Seconds left until the next visitor refresh. Start treats zero or less as expired.
	/// </summary>
	public static float secondsToNewHeroes = 0f;
	private Text newHeroesTimerText;
	private Text newHeroesTimerText2;
	// The second label's own text, shown again while the countdown runs.
	private string newHeroesTimerText2Layout;
	public static HeroData[] visitingHeroes;
	/// <summary>
	/// The player's owned undead; SetBeds puts entry i in coffin i. Start creates it if it is null.
	/// </summary>
	public static List<HeroData> Heroes;
    /// <summary>
    /// Title threshold: when TavernLevel reaches this value, the title shows MAX instead of a
    /// number.
    /// </summary>
    public static int maxLevel = 2;
	public static int BedQuantityLevel = 1;
	public static int FoodLevel = 1;
	public static int StoolLevel = 1;
	public static int DrinkLevel = 1;
	/// <summary>
	/// Start clears this flag each time the panel opens.
	/// </summary>
	public static bool CompletedRun;

	/// <summary>
	/// Navigation arrows close this panel and open a neighbouring building. The right arrow opens
	/// the factory once it is unlocked and the tavern before that.
	/// </summary>
	public void ClickLeft(){

		Close ();
		TownScript.GlobalClickBuilding ("ForestPrefab");
	}
	public void ClickRight(){
		Close ();
		if (FactoryScript.Unlocked) {
			TownScript.GlobalClickBuilding ("FactoryPrefab");
		} else {
			TownScript.GlobalClickBuilding ("TavernPrefab");
		}
	}
	/// <summary>
	/// Coffin capacity is 1 + BedQuantityLevel, plus one extra at each of levels 4 through 7. Level
	/// 3 gives 4, level 5 gives 1+5+2=8, and level 7 gives 12. Above 7 the extras stop at 4, so
	/// level 9 gives 14.
	/// </summary>
	public static int MaxBeds(){
		int extra = 0;
		if (BedQuantityLevel >= 4) {
			extra += 1;
		}
		if (BedQuantityLevel >= 5) {
			extra +=1;
		}
		if (BedQuantityLevel >= 6) {
			extra +=1;
		}
        if (BedQuantityLevel >= 7)
        {
            extra += 1;
        }
        return 1 + BedQuantityLevel + extra;
	}
	/// <summary>
	/// Food level lookup: 2→1560, 3→1260, 4→1080, 5→900, 6→750, 7→600 seconds. Level 1, or any
	/// level outside 2–7, falls through to 1800.
	/// </summary>
	public static float SecondsPerRecover(){
		if (FoodLevel == 2) {
			return 1560f;
		}
		if (FoodLevel == 3) {
			return 1260f;
		}
		if (FoodLevel == 4) {
			return 1080f;
		}
		if (FoodLevel == 5) {
			return 900f;
		}
		if (FoodLevel == 6) {
			return 750f;
		}
		if (FoodLevel == 7) {
			return 600f;
		}
		return 1800f;
	}
	/// <summary>
	/// This table duplicates SecondsPerRecover. Changing one leaves the other as it is.
	/// </summary>
	public static float SecondsPerNewHeroUpdate(){
		if (FoodLevel == 2) {
			return 1560f;
		}
		if (FoodLevel == 3) {
			return 1260f;
		}
		if (FoodLevel == 4) {
			return 1080f;
		}
		if (FoodLevel == 5) {
			return 900f;
		}
		if (FoodLevel == 6) {
			return 750f;
		}
		if (FoodLevel == 7) {
			return 600f;
		}
		return 1800f;
	}
	/// <summary>
	/// With fewer than 5 gems, the panel closes and the in-app store opens instead. Otherwise it
	/// zeroes every owned undead's recovery timer, then redraws. SetOldHeroes then finds nobody
	/// recovering and hides the recover buttons. It saves after the redraw.
	/// </summary>
	public void TryGemHeroRefresh(){
		if (!PrimaryData._gems.IsGreaterThanOrEqualTo (5)) {
			Close ();
			GameObject.Find ("Canvas").transform.GetComponent<TownScript> ().ClickIAPStore ();
		} else {
			TextScript.ShowTempLabel ("Thank you!  Your Undead have recovered.", 2f);
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));
			foreach (HeroData h in Heroes) {
				h.secondsToRecover = 0f;
			}
			SetOldHeroes ();
			SetBeds ();
			TownScript.SetResourceTextGlobal ();
			new SaveData ().Save ();
		}
	}
	/// <summary>
	/// Spends 5 gems for an early visitor refresh. SetNewHeroes also restarts the countdown, so the
	/// paid refresh replaces the timed one rather than adding to it.
	/// </summary>
	public void TryGem(){
		if (!PrimaryData._gems.IsGreaterThanOrEqualTo (5)) {
			Close ();
			GameObject.Find ("Canvas").transform.GetComponent<TownScript> ().ClickIAPStore ();
		} else {
			TextScript.ShowTempLabel ("Thank you!  New Undead have arrived.", 2f);
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));
			SetNewHeroes ();
			SetOldHeroes ();
			SetBeds ();
			TownScript.SetResourceTextGlobal ();
			new SaveData ().Save ();
		}
	}
	/// <summary>
	/// The key strings tell the confirm dialog or the ad which reward is meant. This panel's object
	/// is passed along as the receiver.
	/// </summary>
	public void ClickGem() {
		GemConfirmScript.ShowConfirm ("GraveyardVisitors", gameObject);
	}
	public void ClickHeroRefreshGem() {
		GemConfirmScript.ShowConfirm ("GraveyardHeroes", gameObject);
	}
	public void ClickAd(){
		transform.GetComponent<AdScript> ().ShowAd ("GraveyardVisitingHeroes", gameObject);
	}
	public void ClickHeroAd(){
		transform.GetComponent<AdScript> ().ShowAd ("GraveyardHeroes", gameObject);
	}
	/// <summary>
	/// The overall level is the lowest of the four upgrade levels. Bed 3, food 2, stool 4 and drink
	/// 5 give 2. It sets the level passed to RandomUndead and the title.
	/// </summary>
	public static int TavernLevel(){
        int val = Math.Min(BedQuantityLevel, FoodLevel);
        val = Math.Min(val, StoolLevel);
        return Math.Min(val, DrinkLevel);
	}
	/// <summary>
	/// It does nothing while an upgrade panel is already open. Otherwise it opens the upgrade panel
	/// under the Canvas, tags it "Graveyard", and closes this panel.
	/// </summary>
	public void ClickUpgrade(){
		if (TavernUpgradeScript.open) {
			return;
		}
		GameObject g = (GameObject)Instantiate (Resources.Load ("TavernUpgradePrefab"));
		g.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		g.transform.GetComponent<TavernUpgradeScript> ().SetData ("Graveyard");
		Close ();
	}
	/// <summary>
	/// index is 1-based to match the slot names Slot1–Slot7, so it is shifted by one into the
	/// array. The shared heroClicked latch blocks a second character panel from opening while one
	/// is up.
	/// </summary>
	public void ClickVisitingHero(int index) {
		if(visitingHeroes == null || visitingHeroes[index-1] == null || TownScript.heroClicked) {
			return;
		}
		TownScript.heroClicked = true;
		HeroData h = visitingHeroes[index-1];
		GameObject g = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		g.transform.SetParent(GameObject.Find("Canvas").transform, false);
		// Both hire buttons are turned on, and the panel gets this building, the 0-based array
		// index and the slot object. It can then act on this visitor and its slot.
		g.transform.GetComponent<HeroPanelScript>().SetData(h, -1);
		g.transform.Find ("Frame").transform.Find ("OneTimeHireButton").gameObject.SetActive (true);
		g.transform.Find ("Frame").transform.Find ("RecruitButton").gameObject.SetActive (true);
		g.transform.GetComponent<HeroPanelScript>().inGraveyard = true;
		g.transform.GetComponent<HeroPanelScript>().tavernBuildingObject = this.gameObject;
		g.transform.GetComponent<HeroPanelScript>().tavernIndex = index-1;
		g.transform.GetComponent<HeroPanelScript>().tavernObject = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot" + index).gameObject;
	}
	/// <summary>
	/// The Animator plays "Close" and the object is destroyed one second later, which leaves time
	/// for the animation. It also frees the town for another building click.
	/// </summary>
	public void Close() {
		if (!clicked) {
			clicked = true;
			gameObject.transform.GetComponent<Animator> ().SetTrigger ("Close");
			Destroy (gameObject, 1f);
			TownScript.objectClicked = false;
		}
	}
	/// <summary>
	/// Info popups for the four upgrade icons; they only show text and change no state.
	/// </summary>
	public void ClickBed() {
		TextScript.ShowText ("Coffins", "Pens determine the number of permanent undead you may have.");
	}
	public void ClickStool() {
		TextScript.ShowText ("Summoning Circle", "The summoning circle determines the number of undead that will arrive at each refresh.");
	}
	public void ClickFood() {
		TextScript.ShowText ("Food", "Food determines how frequently new undead will arrive.");
	}
	public void ClickDrink() {
		TextScript.ShowText ("Drinks", "Drinks determine the maximum starting level for undead.");
	}
	/// <summary>
	/// Rolls a fresh set of visitors and restarts the countdown from the food table. Slots 0 and 1
	/// are always filled. Slots 2–6 fill once StoolLevel passes 1–5, so StoolLevel s yields
	/// min(s+1, 7) visitors; StoolLevel 3 gives 4. The other entries stay null.
	/// </summary>
	public static void SetNewHeroes() {
		secondsToNewHeroes = SecondsPerNewHeroUpdate ();
		visitingHeroes = new HeroData[7];
		visitingHeroes [0] = HeroData.RandomUndead (TavernLevel(), true);
		visitingHeroes [1] = HeroData.RandomUndead (TavernLevel(), true);
		if (StoolLevel > 1) {
			visitingHeroes [2] = HeroData.RandomUndead (TavernLevel(), true);
		}
		if (StoolLevel > 2) {
			visitingHeroes [3] = HeroData.RandomUndead (TavernLevel(), true);
		}
		if (StoolLevel > 3) {
			visitingHeroes [4] = HeroData.RandomUndead (TavernLevel(), true);
		} 
		if (StoolLevel > 4) {
			visitingHeroes [5] = HeroData.RandomUndead (TavernLevel(), true);
		}
		if (StoolLevel > 5) {
			visitingHeroes [6] = HeroData.RandomUndead (TavernLevel(), true);
		}
		foreach (HeroData h in visitingHeroes) {
            if (h != null)
            {
                // Unless timeline 11 is active, each visitor is levelled to a random draw bounded
                // by DrinkLevel² + 1. The result is floored at 1. With DrinkLevel 3 the bound is
                // 10. Refresh runs on every visitor either way.
                if (!AlternateTimeline.HasTimeline(11)) { 
                    h.LevelToLevel(System.Math.Max(1, PrimaryData.Rand.Next(DrinkLevel * DrinkLevel + 1)));
                }
                h.Refresh();
            }
		}
	}
	/// <summary>
	/// Redraws the seven visitor slots from visitingHeroes. All stool placeholders are hidden
	/// first. Each slot is then shown with its visitor, or hidden with its stool placeholder turned
	/// on if that slot is unlocked.
	/// </summary>
	public void SetOldHeroes() {
		for (int i = 1; i < 8; i += 1) {
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool" + i).gameObject.SetActive (false);
		}
		Transform slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot1").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [0] == null) {
			slot.gameObject.SetActive (false);
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool1").gameObject.SetActive (true);
		} else {
			// The slot shows the second sprite, the class name and "Lv. " with the current Level.
			// Stars come from HighLevel instead: at least 10 gives " *", at least 25 gives " **",
			// and at least 50 gives " ***". A visitor with Level 12 and HighLevel 30 reads "Lv. 12
			// **". The same block repeats for each slot below.
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [0].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [0].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [0].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [0].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [0].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [0].Level + extraStars;
		}
		slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot2").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [1] == null) {
			slot.gameObject.SetActive (false);
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool2").gameObject.SetActive (true);
		} else {
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [1].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [1].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [1].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [1].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [1].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [1].Level + extraStars;
		}
		slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot3").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [2] == null) {
			slot.gameObject.SetActive (false);
			// From slot 3 on, an empty slot shows its stool only once StoolLevel unlocks it. Slot
			// k needs StoolLevel > k−2, the same rule SetNewHeroes uses to fill it.
			if (StoolLevel > 1) {
				transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool3").gameObject.SetActive (true);
			}
		} else {
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [2].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [2].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [2].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [2].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [2].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [2].Level + extraStars;
		}
		slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot4").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [3] == null) {
			slot.gameObject.SetActive (false);
			if (StoolLevel > 2) {
				transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool4").gameObject.SetActive (true);
			}
		} else {
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [3].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [3].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [3].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [3].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [3].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [3].Level + extraStars;
		}
		slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot5").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [4] == null) {
			slot.gameObject.SetActive (false);
			if (StoolLevel > 3) {
				transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool5").gameObject.SetActive (true);
			}
		} else {
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [4].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [4].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [4].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [4].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [4].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [4].Level + extraStars;
		}
		slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot6").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [5] == null) {
			slot.gameObject.SetActive (false);
			if (StoolLevel > 4) {
				transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool6").gameObject.SetActive (true);
			}
		} else {
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [5].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [5].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [5].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [5].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [5].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [5].Level + extraStars;
		}
		slot = transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot7").transform;
		slot.gameObject.SetActive (true);
		if (visitingHeroes [6] == null) {
			slot.gameObject.SetActive (false);
			if (StoolLevel > 5) {
				transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("StoolPanel").transform.Find ("Stool7").gameObject.SetActive (true);
			}
		} else {
			slot.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = visitingHeroes [6].sprites [1];
			slot.Find ("textClass").transform.GetComponent<Text> ().text = visitingHeroes [6].ClassName ();
			string extraStars = string.Empty;
			if (visitingHeroes [6].HighLevel () >= 10) {
				extraStars = " *";
			}
			if (visitingHeroes [6].HighLevel () >= 25) {
				extraStars += "*";
			}
			if (visitingHeroes [6].HighLevel () >= 50) {
				extraStars += "*";
			}
			slot.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + visitingHeroes [6].Level + extraStars;
		}
		// The recover buttons are hidden only when no owned undead is recovering. This method
		// never turns them back on.
		bool showRecoverHeroButtons = false;
		foreach (HeroData h in Heroes) {
			if (h.secondsToRecover > 0f) {
				showRecoverHeroButtons = true;
				break;
			}
		}
		if (!showRecoverHeroButtons) {
			transform.Find ("Frame").transform.Find ("RefreshHeroesButton").gameObject.SetActive (false);
			transform.Find ("Frame").transform.Find ("RefreshHeroesGem").gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Rebuilds the coffin grid. Old bed objects are found by name and destroyed. Then MaxBeds new
	/// beds are added, and the first Heroes.Count are filled in order.
	/// </summary>
	public void SetBeds() {
		Transform grid = transform.Find ("Frame").transform.Find ("OwnedHeroPanel").transform.Find ("Grid").transform;
		foreach (Transform child in grid) {
			if (child.name.Contains ("TavernBedPrefab")) {
				// Unity destroys objects at the end of the frame, so the old beds still sit in the
				// grid while the new ones are added.
				Destroy (child.gameObject);
			}
		}
		for (int i = 0; i < MaxBeds(); i++) {
			GameObject bed = (GameObject)Instantiate (Resources.Load ("TavernBedPrefab"));
			bed.transform.SetParent (grid, false);
			if (Heroes.Count > i) {
				bed.transform.Find ("BedImage").gameObject.SetActive (false);
				bed.transform.Find ("Image").gameObject.SetActive (true);
				bed.transform.Find ("textClass").gameObject.SetActive (true);
				bed.transform.Find ("textLevel").gameObject.SetActive (true);
				bed.transform.Find ("Button").gameObject.SetActive (true);
				bed.transform.Find ("Image").transform.Find ("Image").transform.GetComponent<Image> ().sprite = Heroes [i].sprites[1];

				bed.transform.Find ("textClass").transform.GetComponent<Text> ().text = Heroes [i].ClassName ();
				string extraStars = string.Empty;
				if (Heroes [i].HighLevel () >= 10) {
					extraStars = " *";
				}
				if (Heroes [i].HighLevel () >= 25) {
					extraStars += "*";
				}
				if (Heroes [i].HighLevel () >= 50) {
					extraStars += "*";
				}
				bed.transform.Find ("textLevel").transform.GetComponent<Text> ().text = "Lv. " + Heroes [i].Level.ToString ()  + extraStars;
				bed.transform.GetComponent<TavernBedScript> ().SetData (Heroes [i], gameObject);
				bed.transform.GetComponent<TavernBedScript> ().inGraveyard = true;
				// The status badge shows when the undead is in PrimaryData's hero list, recovering
				// or training. Recovering takes the bed icon ahead of training's attack icon. An
				// undead that is only in the hero list keeps the prefab's default badge sprite.
				if (PrimaryData.HeroList ().Contains (Heroes [i]) || Heroes [i].secondsToRecover > 0f || Heroes[i].training) {
					bed.transform.Find ("Image").transform.Find ("StatusImage").gameObject.SetActive (true);
					if (Heroes[i].secondsToRecover > 0f) {
						bed.transform.Find ("Image").transform.Find ("StatusImage").transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Icons/Bed");
					} else if (Heroes[i].training) {
						bed.transform.Find ("Image").transform.Find ("StatusImage").transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Icons/Attack");
					}
				} 
			}
		}
		// Reads like "Coffins (3/5)". The count is the full list size, while only MaxBeds coffins
		// are drawn.
		transform.Find ("Frame").transform.Find ("textBeds").transform.GetComponent<Text> ().text = "Coffins (" + Heroes.Count + "/" + MaxBeds() + ")";
	}
	/// <summary>
	/// Builds the panel from the static state: level labels, visitor slots, coffins, ad buttons and
	/// title. The second timer label's text is cached here so Update can put it back.
	/// </summary>
	private void Start ()
	{
		TavernScript.SetAllClicked (false);
		if (Heroes == null) {
			Heroes = new List<HeroData> ();
		}
		if (StoolLevel < 5) {
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot7").gameObject.SetActive (false);
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot6").gameObject.SetActive (false);
		}
		if (StoolLevel < 4) {
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot5").gameObject.SetActive (false);
		}
		if (StoolLevel < 3) {
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot4").gameObject.SetActive (false);
		}
		if (StoolLevel < 2) {
			transform.Find ("Frame").transform.Find ("VisitingHeroPanel").transform.Find ("Slot3").gameObject.SetActive (false);
		}
		newHeroesTimerText = transform.Find ("Frame").transform.Find ("textNewHeroes").transform.GetComponent<Text>();
		newHeroesTimerText2 = transform.Find ("Frame").transform.Find ("textNewHeroes (1)").transform.GetComponent<Text>();
		newHeroesTimerText2Layout = newHeroesTimerText2.text;
		transform.Find ("Frame").transform.Find ("StoolImage").transform.Find ("Text").transform.GetComponent<Text> ().text = "Lv. " + StoolLevel;
		transform.Find ("Frame").transform.Find ("BedImage").transform.Find ("Text").transform.GetComponent<Text> ().text = "Lv. " + BedQuantityLevel;
		transform.Find ("Frame").transform.Find ("FoodImage").transform.Find ("Text").transform.GetComponent<Text> ().text = "Lv. " + FoodLevel;
		transform.Find ("Frame").transform.Find ("DrinkImage").transform.Find ("Text").transform.GetComponent<Text> ().text = "Lv. " + DrinkLevel;

		// If the countdown ran out while the panel was closed, visitors are rolled before
		// SetOldHeroes draws them.
		if (secondsToNewHeroes <= 0f) {
			SetNewHeroes ();
			SetOldHeroes ();
			secondsToNewHeroes = SecondsPerNewHeroUpdate ();
		} else {
			SetOldHeroes ();
		}
		CompletedRun = false;
	
		SetBeds ();
		// Both ad refresh buttons are hidden when no ad is ready; the gem buttons stay.
		if (!AdScript.AdReady ()) {
			transform.Find ("Frame").transform.Find ("RefreshVisitorsButton").gameObject.SetActive (false);
			transform.Find ("Frame").transform.Find ("RefreshHeroesButton").gameObject.SetActive (false);
		}
		// With maxLevel 2, a level-1 graveyard reads "Graveyard, Lv. 1", while level 2 or higher
		// reads "Lv. MAX".
		if(TavernLevel() < maxLevel){
			transform.Find ("Frame").transform.Find ("TextTitle").transform.GetComponent<Text>().text = "Graveyard, Lv. " + TavernLevel ();
		}else{
			transform.Find ("Frame").transform.Find ("TextTitle").transform.GetComponent<Text>().text = "Graveyard, Lv. MAX"; 
		}
	}
	/// <summary>
	/// Each frame it only shows the countdown and does not change it. Above zero it shows the
	/// formatted time and the second label's saved text. At zero or below it clears the timer and
	/// shows the arrival message.
	/// </summary>
	private void Update(){
		if (secondsToNewHeroes > 0f) {
			newHeroesTimerText.text = IdleNumber.FormatTimeB (secondsToNewHeroes);
			newHeroesTimerText2.text = newHeroesTimerText2Layout;
		} else {
			newHeroesTimerText.text = string.Empty;
			newHeroesTimerText2.text = "New Unead Next Visit!"; 
		}
	}
}
