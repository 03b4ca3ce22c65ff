/*
 * Runs the Training Grounds building, where two heroes held in the static slots hero1 and hero2
 * earn training points (TP) over time while both slots are filled. SetHero stores a hero in a slot
 * and redraws the sparring pair on the town button, showing the pair only when both slots hold a
 * hero. RemoveHero empties a slot and, with timeline 7 active, moves the hero into the first free
 * PrimaryData party slot. UpdateTime turns elapsed seconds into fractional progress and converts
 * each whole unit into one TP. The panel instance shows level, rate and progress, rebuilds its
 * labels by calling Start again when either hero's TP changes, and upgrades the building with
 * gold.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TrainingScript : MonoBehaviour
{

	/// <summary>
	/// Guards ClickClose so the close trigger and Destroy run only once, even if the close button
	/// is pressed again during the one-second delay before the object is destroyed.
	/// </summary>
	private bool clicked;

	private Text infoText;

	/// <summary>
	/// Static, so the slots are shared with the town view and outlive each panel instance, which is
	/// destroyed whenever it closes.
	/// </summary>
	public static HeroData hero1;

	public static HeroData hero2;

	/// <summary>
	/// TP snapshots taken in Start; Update compares the heroes' current TP against them to decide
	/// when the labels need redrawing.
	/// </summary>
	private float oldHero1TP;
	private float oldHero2TP;

	/// <summary>
	/// With alternate timeline 11 active, progress builds 100 times faster: at training level 1 one
	/// TP takes 36 seconds instead of 3600.
	/// </summary>
	public static float TPSpeedMultiplier()
	{
		if (AlternateTimeline.HasTimeline(11))
		{
			return 100f;
		}
		return 1f;
	}

	// Time is in seconds
	private static float SecondsPerTPReward()
	{
        // Seconds of sparring per TP is 3600 divided by the training level to the power 0.33,
        // about its cube root, floored. Level 1 gives 3600s, level 8 gives 1812s, level 27 1213s;
        // a level of 0 or below would give no usable rate.
        return (float)(Math.Floor(3600.0 * (1.0 / Math.Pow(BuilderScript.TrainingLevel, 0.33))));
    }

	/// <summary>
	/// Passes each stored hero back through SetHero; the slots keep the same heroes, so only the
	/// training flag and the town button drawing are refreshed.
	/// </summary>
	public static void Init()
	{
		SetHero(hero1, 1);
		SetHero(hero2, 2);
	}

	/// <summary>
	/// The button is looked up by its hierarchy path on every call. Slot 1 draws sprites 7, 6 and 8
	/// and slot 2 draws sprites 4, 3 and 5 as the three frames, and any slot value other than 1 is
	/// treated as slot 2.
	/// </summary>
	public static void SetHero(HeroData h, int slot)
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		Transform trainingGroundsButton = canvas.transform.Find("ScrollRect").transform.Find("Background").transform.Find("TrainingGroundsButton").transform;
		if (h != null)
		{
			// Only the incoming hero is flagged here; RemoveHero is the path that sets the flag
			// back to false.
			h.training = true;
		}
		if (slot == 1)
		{
			hero1 = h;
			if (h != null)
			{
				// A hero with no weapon, or whose weapon name contains Claw or Paw, gets the
				// weapon image hidden.
				if (h.weapon != null && !h.weapon.Name().Contains("Claw") && !h.weapon.Name().Contains("Paw"))
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Weapon").gameObject.SetActive(true);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Weapon").transform.GetComponent<Image>().sprite = h.weapon.Image();
				}
				else
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Weapon").gameObject.SetActive(false);
				}
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame1").transform.GetComponent<Image>().sprite = h.sprites[7];
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame2").transform.GetComponent<Image>().sprite = h.sprites[6];
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame3").transform.GetComponent<Image>().sprite = h.sprites[8];
				// Heroes whose class type is 5 are drawn at double size, 110 by 138 instead of 55
				// by 69.
				if (HeroData.ClassType(h.classNum) == 5)
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame1").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 138f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame2").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 138f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame3").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 138f);
				}
				else
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame1").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55f, 69f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame2").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55f, 69f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").transform.Find("Frame3").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55f, 69f);
				}
			}
			// The pair is shown only when both slots are filled; hero1 has already been replaced
			// by h at this point, so only hero2 still has to be checked.
			if (h == null || hero2 == null)
			{
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").gameObject.SetActive(false);
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").gameObject.SetActive(false);
				return;
			}
			trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").gameObject.SetActive(true);
			trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").gameObject.SetActive(true);
		}
		else
		{
			hero2 = h;
			if (h != null)
			{
				if (h.weapon != null && !h.weapon.Name().Contains("Claw") && !h.weapon.Name().Contains("Paw"))
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Weapon").gameObject.SetActive(true);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Weapon").transform.GetComponent<Image>().sprite = h.weapon.Image();
				}
				else
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Weapon").gameObject.SetActive(false);
				}
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame1").transform.GetComponent<Image>().sprite = h.sprites[4];
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame2").transform.GetComponent<Image>().sprite = h.sprites[3];
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame3").transform.GetComponent<Image>().sprite = h.sprites[5];
				if (HeroData.ClassType(h.classNum) == 5)
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame1").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 138f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame2").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 138f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame3").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 138f);
				}
				else
				{
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame1").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55f, 69f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame2").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55f, 69f);
					trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").transform.Find("Frame3").transform.GetComponent<RectTransform>().sizeDelta = new Vector2(55f, 69f);
				}
			}
			if (h == null || hero1 == null)
			{
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").gameObject.SetActive(false);
				trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").gameObject.SetActive(false);
				return;
			}
			trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char1").gameObject.SetActive(true);
			trainingGroundsButton.Find("TrainingGroundsBattlePrefab").transform.Find("Char2").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing unless both slots are filled, and both heroes gain the same amount. For
	/// example, at training level 8 (1812 s per TP), 900 seconds add 0.4967; a hero at 0.70 reaches
	/// 1.1967, so the loop grants one TP and leaves 0.1967. A long gap can grant several TP in a
	/// single call.
	/// </summary>
	public static void UpdateTime(float seconds)
	{
		if (hero1 == null || hero2 == null)
		{
			return;
		}
		// Hero1
		hero1.percentToTP += ((seconds * TPSpeedMultiplier()) / SecondsPerTPReward());
		while (hero1.percentToTP >= 1f)
		{
			hero1.TP++;
			hero1.percentToTP--;
		}
		// Stats are recalculated after the TP change so that the hero's stats reflect the new TP
		// total.
		hero1.CalculateStats();
		// Hero2
		hero2.percentToTP += ((seconds * TPSpeedMultiplier()) / SecondsPerTPReward());
		while (hero2.percentToTP >= 1f)
		{
			hero2.TP++;
			hero2.percentToTP--;
		}
		hero2.CalculateStats();
	}

	public void ClickClose()
	{
		if (!clicked)
		{
			clicked = true;
			// The Close trigger plays the animation before the object is destroyed one second
			// later; clearing objectClicked lets the town accept another building click.
			transform.GetComponent<Animator>().SetTrigger("Close");
			Destroy(gameObject, 1.0f);
			TownScript.objectClicked = false;
		}
	}

	/// <summary>
	/// A hero that is not in slot 1 clears slot 2, whichever slot it was actually in.
	/// </summary>
	public static void RemoveHero(HeroData h)
	{
		h.training = false;
		if (hero1 == h)
		{
			SetHero(null, 1);
		}
		else
		{
			SetHero(null, 2);
		}
		// With timeline 7 active, the hero goes into the first empty party slot from 1 to 4; if
		// all four are full, it is only taken out of training.
		if (AlternateTimeline.HasTimeline(7))
		{
			if (PrimaryData.hero1 == null)
			{
				PrimaryData.hero1 = h;
				TownScript.SetHero(h, 1);
			}
			else if (PrimaryData.hero2 == null)
			{
				PrimaryData.hero2 = h;
				TownScript.SetHero(h, 2);
			}
			else if (PrimaryData.hero3 == null)
			{
				PrimaryData.hero3 = h;
				TownScript.SetHero(h, 3);
			}
			else if (PrimaryData.hero4 == null)
			{
				PrimaryData.hero4 = h;
				TownScript.SetHero(h, 4);
			}
		}
	}

	public void ClickHelp()
	{
		TextScript.ShowText("Training Grounds", "By assigning 2 Heroes to the Training Grounds, you can have them spar with one-another, gaining Training Points (TP) over time.  Each TP grants a 1% bonus to all stats for a Hero.  These points will accrue, even while not actively playing!");
	}

	public void ClickUpgrade()
	{
		// The cost is for the next level. It is computed once for the check and again for the
		// subtraction, and the gold is only taken when the balance covers it.
		if (PrimaryData._gold.IsGreaterThanOrEqualTo(this.UpgradeCost(BuilderScript.TrainingLevel + 1)))
		{
			PrimaryData._gold.SubtractNumber(this.UpgradeCost(BuilderScript.TrainingLevel + 1));
			BuilderScript.TrainingLevel++;
			TownScript.SetResourceTextGlobal();
			// Closing after the upgrade means the new level and cost are drawn the next time the
			// panel is opened and Start runs again.
			ClickClose();
		}
	}

    /// <summary>
    /// Each level costs six times the previous one: level 1 is 6^6 × 5 = 233280 and level 2 is 6^7
    /// × 5 = 1399680.
    /// </summary>
    private IdleNumber UpgradeCost(int level)
	{
		return new IdleNumber(Math.Pow(6.0, level + 5) * 5.0);
	}

	/// <summary>
	/// Index 2 selects hero2 and any other index selects hero1. A filled slot opens that hero's
	/// character panel, and an empty one closes this panel and opens the tavern instead.
	/// </summary>
	public void ClickHero(int index)
	{
		HeroData h = hero1;
		if (index == 2)
		{
			h = hero2;
		}
		if (h != null)
		{
			// heroClicked stops a second character panel from opening while one is already up.
			if (TownScript.heroClicked)
			{
				return;
			}
			TownScript.heroClicked = true;
			// Hero has value
			GameObject heroPanel = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
			heroPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
			heroPanel.transform.GetComponent<HeroPanelScript>().SetData(h, -1);
			ClickClose();
		}
		else
		{
			// Go to tavern
			ClickClose();
			TownScript.GlobalClickBuilding("TavernPrefab");
		}
	}

	// Use this for initialization
	private void Start()
	{
		transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Training Grounds, Lvl. " + BuilderScript.TrainingLevel;
		transform.Find("UpgradeButton").transform.Find("Text").transform.GetComponent<Text>().text = "Upgrade: " + this.UpgradeCost(BuilderScript.TrainingLevel + 1).StringVersionC();

		// The rate shows the raw seconds from SecondsPerTPReward, without the timeline 11
		// multiplier that UpdateTime applies.
		transform.Find("Frame").transform.Find("TextRate").transform.GetComponent<Text>().text = "Currently earning TP/" + SecondsPerTPReward() + "s.";
        if (hero1 != null)
		{
			this.oldHero1TP = hero1.TP;
			Transform hero1Panel = this.transform.Find("Frame").transform.Find("HeroPanel").transform.Find("Hero1").transform;
			hero1Panel.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = hero1.sprites[7];
			hero1Panel.Find("textClass").transform.GetComponent<Text>().text = "TP: " + hero1.TP;
			hero1Panel.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + hero1.Level;
		}
		else
		{
			Transform hero1Panel = this.transform.Find("Frame").transform.Find("HeroPanel").transform.Find("Hero1").transform;
			hero1Panel.Find("Image").transform.Find("Image").transform.GetComponent<Image>().gameObject.SetActive(false);
			hero1Panel.Find("textClass").transform.GetComponent<Text>().text = "Hero";
			hero1Panel.Find("textLevel").transform.GetComponent<Text>().text = "Awaiting";
		}
		if (hero2 != null)
		{
			this.oldHero2TP = hero2.TP;
			Transform hero2Panel = this.transform.Find("Frame").transform.Find("HeroPanel").transform.Find("Hero2").transform;
			hero2Panel.Find("Image").transform.Find("Image").transform.GetComponent<Image>().sprite = hero2.sprites[4];
			hero2Panel.Find("textClass").transform.GetComponent<Text>().text = "TP: " + hero2.TP;
			hero2Panel.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + hero2.Level;
		}
		else
		{
			Transform hero2Panel = this.transform.Find("Frame").transform.Find("HeroPanel").transform.Find("Hero2").transform;
			hero2Panel.Find("Image").transform.Find("Image").transform.GetComponent<Image>().gameObject.SetActive(false);
			hero2Panel.Find("textClass").transform.GetComponent<Text>().text = "Hero";
			hero2Panel.Find("textLevel").transform.GetComponent<Text>().text = "Awaiting";
		}
	}

	// Update is called once per frame
	private void Update()
	{
		// The progress label is looked up once on the first frame and cached afterwards.
		if (infoText == null)
		{
			this.infoText = transform.Find("Frame").transform.Find("InfoPanel").transform.Find("Text").transform.GetComponent<Text>();
		}
		string text = string.Empty;
		if (hero1 != null)
		{
			text = text + hero1.characterName + ": " + (hero1.percentToTP * 100f).ToString("0.00") + "% to +1 TP\n\n";
		}
		if (hero2 != null)
		{
			text = text + hero2.characterName + ": " + (hero2.percentToTP * 100f).ToString("0.00") + "% to +1 TP";
		}
		infoText.text = text;
		// Start runs again only when both heroes are present and a TP count differs from the
		// snapshot, which refreshes the labels and resets the snapshots, so the redraw happens
		// once per TP gain rather than every frame.
		if (hero1 != null && hero2 != null && (hero1.TP != this.oldHero1TP || hero2.TP != this.oldHero2TP))
		{
			Start();
		}
	}
}
