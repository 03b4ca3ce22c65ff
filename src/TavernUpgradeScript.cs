using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Upgrade menu shared by the tavern and the four other recruiting locations. Exactly one of the
/// in* flags selects the location, and no flag means the tavern. The flags decide which static
/// level fields are read and changed, the cost multiplier, and which screen reopens on close.
/// </summary>
public class TavernUpgradeScript : MonoBehaviour
{
	public bool inForest;
	public bool inGraveyard;
	public bool inFactory;
	public bool inNest;
	private int previousLevel;

	/// <summary>
	/// Static, so it is shared by every instance of this menu. It is true from Start until the
	/// first ClickClose.
	/// </summary>
	public static bool open = false;

	/// <summary>
	/// Closes the menu and rebuilds the location screen it came from. The static open flag makes
	/// repeated calls, such as a double click or the close inside an upgrade followed by the close
	/// button, do nothing after the first one.
	/// </summary>
	public void ClickClose()
	{
		// make sure this menu hasnt already been closed
		if (!open)
		{
			return;
		}
		open = false;

		// The close animation needs time to play, so the object is destroyed 1 second later rather
		// than immediately. Code that runs right after this call, such as OverallTavernCheck,
		// still runs on a live object.
		transform.gameObject.GetComponent<Animator>().SetTrigger("Close");
		Destroy(gameObject, 1f);

		// reopen the scene this menu was opened from
		if (inForest)
		{
			// The location screen prefab is loaded by name from Resources. Renaming the prefab
			// breaks reopening.
			GameObject forestScene = (GameObject)Instantiate(Resources.Load("ForestPrefab"));
			// worldPositionStays is false so the new screen takes its layout from the Canvas
			// instead of keeping its world position.
			forestScene.transform.SetParent(GameObject.Find("Canvas").transform, false);
			// Each branch returns after creating its screen, so exactly one location screen is
			// rebuilt.
			return;
		}
		else if (inGraveyard)
		{
			GameObject graveyardScene = (GameObject)Instantiate(Resources.Load("GraveyardPrefab"));
			graveyardScene.transform.SetParent(GameObject.Find("Canvas").transform, false);
			return;
		}
		else if (inFactory)
		{
			GameObject factoryScene = (GameObject)Instantiate(Resources.Load("FactoryPrefab"));
			factoryScene.transform.SetParent(GameObject.Find("Canvas").transform, false);
			return;
		}
		else if (inNest)
		{
			GameObject nestScene = (GameObject)Instantiate(Resources.Load("NestPrefab"));
			nestScene.transform.SetParent(GameObject.Find("Canvas").transform, false);
			return;
		}
		else
		{	
			// With no location flag set, the menu belongs to the tavern and reopens it.
			GameObject tavernScene = (GameObject)Instantiate(Resources.Load("TavernPrefab"));
			tavernScene.transform.SetParent(GameObject.Find("Canvas").transform, false);
		}
	}

	/// <summary>
	/// Returns the gold price of raising an upgrade to targetLevel, so callers always pass the
	/// current level + 1. The location flags are tested in sequence and a later one would override
	/// an earlier one. SetData sets at most one of them, so in practice exactly one multiplier or
	/// the base of 1 applies. Example: Forest going to level 3 costs 5000 * 5 = 25000. Nest going
	/// to level 4 costs 50000 * 25000 = 1.25e9.
	/// </summary>
	private IdleNumber upgradeCost(int targetLevel)
	{
		double multiplier = 1;

		if (inForest)
		{
			multiplier = 5;
		}
		if (inGraveyard)
		{
			multiplier = 25;
		}
		if (inFactory)
		{
			multiplier = 125;
		}
		if (inNest)
		{
			multiplier = 25000;
		}

		// Target levels 2 through 7 use the fixed table scaled by the location multiplier. The
		// literals from 6 upward exceed int range and are long, and multiplying by the double
		// multiplier keeps the result as a double.
		switch (targetLevel) 
		{
		case 2:
			return new IdleNumber(500 * multiplier);
		case 3:
			return new IdleNumber(5000 * multiplier);
		case 4:
			return new IdleNumber(50000 * multiplier);
		case 5:
			return new IdleNumber(50000000 * multiplier);
		case 6:
			return new IdleNumber(7500000000 * multiplier);
		case 7:
			return new IdleNumber(2500000000000 * multiplier);
		default:
			// Any other target level uses 1000 * 10^(targetLevel - 2), computed in float. Example:
			// targetLevel 8 gives 1000 * 10^6 = 1e9. Because this is float math, very large
			// exponents lose precision before the value is widened to double.
			return new IdleNumber(1000f * Mathf.Pow(10f, targetLevel - 2));
		}

	}


	/// <summary>
	/// Buys one level of the capacity upgrade for whichever location this menu was opened from.
	/// Every upgrade method follows the same order: check funds, subtract the cost, refresh the
	/// town resource labels, raise the level, show a message, close, then announce unlocks.
	/// </summary>
	public void UpgradeBeds()
	{
		if (inForest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(ForestScript.BedQuantityLevel + 1)))
			{
				// When funds are short the menu stays open and nothing changes.
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(ForestScript.BedQuantityLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			ForestScript.BedQuantityLevel += 1;

			TextScript.ShowTempLabel("Pens upgraded!", 2f);
			// Closing before the unlock check lets the location screen be rebuilt first. The
			// announcement then appears on top of it. The level has already been raised, so the
			// rebuilt screen reflects it.
			ClickClose();
			OverallTavernCheck();
		}
		else if (inGraveyard)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(GraveyardScript.BedQuantityLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(GraveyardScript.BedQuantityLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			GraveyardScript.BedQuantityLevel += 1;

			TextScript.ShowTempLabel("Coffins upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
			
		}
		else if (inFactory)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(FactoryScript.BedQuantityLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(FactoryScript.BedQuantityLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			FactoryScript.BedQuantityLevel += 1;

			TextScript.ShowTempLabel("Bays upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inNest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(NestScript.BedQuantityLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(NestScript.BedQuantityLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			NestScript.BedQuantityLevel += 1;

			TextScript.ShowTempLabel("Nests upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(TavernScript.BedQuantityLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(TavernScript.BedQuantityLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			TavernScript.BedQuantityLevel += 1;

			TextScript.ShowTempLabel("Beds upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
	}

	/// <summary>
	/// Buys one level of the refresh time upgrade (FoodLevel) for the current location, in the same
	/// order as UpgradeBeds.
	/// </summary>
	public void UpgradeFood()
	{
		if (inForest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(ForestScript.FoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(ForestScript.FoodLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			ForestScript.FoodLevel += 1;

			TextScript.ShowTempLabel("Food upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inGraveyard)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(GraveyardScript.FoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(GraveyardScript.FoodLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			GraveyardScript.FoodLevel += 1;

			TextScript.ShowTempLabel("Food upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inFactory)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(FactoryScript.FoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(FactoryScript.FoodLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			FactoryScript.FoodLevel += 1;

			TextScript.ShowTempLabel("Batteries upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inNest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(NestScript.FoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(NestScript.FoodLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			NestScript.FoodLevel += 1;

			TextScript.ShowTempLabel("Food upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(TavernScript.FoodLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(TavernScript.FoodLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			TavernScript.FoodLevel += 1;

			TextScript.ShowTempLabel("Food upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
	}

	/// <summary>
	/// Buys one level of the visitor level upgrade (DrinkLevel) for the current location, in the
	/// same order as UpgradeBeds.
	/// </summary>
	public void UpgradeDrink()
	{
		if (inForest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(ForestScript.DrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(ForestScript.DrinkLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			ForestScript.DrinkLevel += 1;

			TextScript.ShowTempLabel("Drinks upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inGraveyard)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(GraveyardScript.DrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(GraveyardScript.DrinkLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			GraveyardScript.DrinkLevel += 1;

			TextScript.ShowTempLabel("Drinks upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inFactory)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(FactoryScript.DrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(FactoryScript.DrinkLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			FactoryScript.DrinkLevel += 1;

			TextScript.ShowTempLabel("Oil upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inNest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(NestScript.DrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(NestScript.DrinkLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			NestScript.DrinkLevel += 1;

			TextScript.ShowTempLabel("Drink upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(TavernScript.DrinkLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(TavernScript.DrinkLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			TavernScript.DrinkLevel += 1;

			TextScript.ShowTempLabel("Drinks upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
	}

	/// <summary>
	/// Buys one level of the visitor count upgrade (StoolLevel) for the current location, in the
	/// same order as UpgradeBeds.
	/// </summary>
	public void UpgradeStools()
	{
		if (inForest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(ForestScript.StoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(ForestScript.StoolLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			ForestScript.StoolLevel += 1;

			TextScript.ShowTempLabel("Food Bowls upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inGraveyard)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(GraveyardScript.StoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(GraveyardScript.StoolLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			GraveyardScript.StoolLevel += 1;

			TextScript.ShowTempLabel("Summoning Circle upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inFactory)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(FactoryScript.StoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(FactoryScript.StoolLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			FactoryScript.StoolLevel += 1;

			TextScript.ShowTempLabel("Tools upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else if (inNest)
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(NestScript.StoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(NestScript.StoolLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			NestScript.StoolLevel += 1;

			TextScript.ShowTempLabel("Perches upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
		else
		{
			// make sure we have enough money to spend this
			if (!PrimaryData._gold.IsGreaterThanOrEqualTo(upgradeCost(TavernScript.StoolLevel + 1)))
			{
				TextScript.ShowTempLabel("Not enough gold!", 1.5f);
				return;
			}

			// spend respective resources
			PrimaryData._gold.SubtractNumber(upgradeCost(TavernScript.StoolLevel + 1));

			// refresh town labels
			TownScript.SetResourceTextGlobal();

			// do the actual work of this button
			TavernScript.StoolLevel += 1;

			TextScript.ShowTempLabel("Stools & Tables upgraded!", 2f);
			ClickClose();
			OverallTavernCheck();
		}
	}

	private void OverallTavernCheck()
	{
		// Forest has messages only for overall levels 2, 3 and 4. Any other level that passes the
		// guard shows no message.
		if (inForest && ForestScript.TavernLevel() > previousLevel && ForestScript.TavernLevel() <= ForestScript.maxLevel)
		{
			if (ForestScript.TavernLevel() == 2)
			{
				TextScript.ShowText("Forest Upgraded!", "New beasts possible:\nBear\nToad\nLion\nMana Butterly\n\nOnce recruited, a hero will randomly appear, regardless of Forest Level.");
			}
			else if (ForestScript.TavernLevel() == 3)
			{
				TextScript.ShowText("Forest Upgraded!", "New beasts possible:\nShroomer\nCobra\nCockatrice\n\nOnce recruited, a hero will randomly appear, regardless of Forest Level.");
			}
			else if (ForestScript.TavernLevel() == 4)
			{
				TextScript.ShowText("Forest Upgraded!", "New beasts possible:\nUnicorn\nWerewolf\n\nOnce recruited, a hero will randomly appear, regardless of Forest Level.");
			}
		}
		else if (inGraveyard && GraveyardScript.TavernLevel() > previousLevel && GraveyardScript.TavernLevel() <= GraveyardScript.maxLevel)
		{
			TextScript.ShowText("Graveyard Upgraded!", "New undead possible:\nVampire\nBeholder\nLich\n\nOnce recruited, a hero will randomly appear, regardless of Graveyard Level.");
		}
		else if (inFactory && FactoryScript.TavernLevel() > previousLevel && FactoryScript.TavernLevel() <= FactoryScript.maxLevel)
		{
			if (FactoryScript.TavernLevel() == 2)
			{
				TextScript.ShowText("Factory Upgraded!", "New machines possible:\nGadgeteer\nCyborg\nTank\n\nOnce recruited, a hero will randomly appear, regardless of Factory Level.");
			}
			else
			{
				TextScript.ShowText("Factory Upgraded!", "New machines possible:\nSeeker\nGolem\n\nOnce recruited, a hero will randomly appear, regardless of Factory Level.");
			}
		}
		else if (!inForest && !inGraveyard && !inFactory && !inNest && TavernScript.TavernLevel() > previousLevel && TavernScript.TavernLevel() <= TavernScript.maxLevel)
		{
			if (TavernScript.TavernLevel() == 2)
			{
				TextScript.ShowText("Tavern Upgraded!", "New recruits possible:\nLegionnaire\nMystic\nHeavy Knight\nFire Dancer\nSamurai\n\nOnce recruited, a hero will randomly appear, regardless of Tavern Level.");
			}
			else if (TavernScript.TavernLevel() == 3)
			{
				TextScript.ShowText("Tavern Upgraded!", "New recruits possible:\nDruidess\nJester\nWind Mage\nBlood Knight\n\nOnce recruited, a hero will randomly appear, regardless of Tavern Level.");
			}
			else if (TavernScript.TavernLevel() == 4)
			{
				TextScript.ShowText("Tavern Upgraded!", "New recruits possible:\nMonk\nBerserker\nTreasure Hunter\nBodybuilder\n\nOnce recruited, a hero will randomly appear, regardless of Tavern Level.");
			}

		}
	}

	/// <summary>
	/// Unity runs Start before the first frame, after the code that instantiated this menu has
	/// called SetData. The location flags are therefore already set when they are read here.
	/// </summary>
	void Start()
	{
		// check for which tavern this is
		if (inForest)
		{
			// previousLevel is the overall level before any purchase in this menu session.
			// OverallTavernCheck compares against it to decide whether to announce new heroes.
			previousLevel = ForestScript.TavernLevel();
		}
		else if (inGraveyard)
		{
			previousLevel = GraveyardScript.TavernLevel();
		}
		else if (inFactory)
		{
			previousLevel = FactoryScript.TavernLevel();
		}
		else
		{
			previousLevel = TavernScript.TavernLevel();
		}

		// Marks the menu as open so that the first ClickClose goes through and any later one is
		// ignored.
		open = true;

		// SetData has already filled every label for the non-tavern locations, so only the plain
		// tavern needs its labels set here.
		if (inForest || inGraveyard || inFactory || inNest)
		{
			return;
		}

		/// upgrade beds stuff
		// update cost text
		transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(TavernScript.BedQuantityLevel + 1).StringVersionC();

		// if at max level, hide cost and upgrade buttons
		if (TavernScript.BedQuantityLevel >= 7)
		{
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
			// The button object itself is deactivated, so a maxed upgrade cannot be bought from
			// this screen.
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
		}

		// update info texts
		transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + TavernScript.BedQuantityLevel;
		transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + TavernScript.MaxBeds();


		/// upgrade stools stuff
		// update cost text
		transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(TavernScript.StoolLevel + 1).StringVersionC();

		// if at max level, hide cost and upgrade buttons
		if (TavernScript.StoolLevel >= 6)
		{
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
		}

		// update info texts
		transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + TavernScript.StoolLevel;
		// Visitor capacity shown is one more than the stool level, so stool level 2 shows 3.
		transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + TavernScript.StoolLevel);


		/// upgrade food stuff
		// update cost text
		transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(TavernScript.FoodLevel + 1).StringVersionC();

		// if at max level, hide cost and upgrade buttons
		if (TavernScript.FoodLevel >= 7)
		{
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
		}

		// update info texts
		transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + TavernScript.FoodLevel;
		// The refresh time comes from the location script and is only formatted here. This menu
		// never computes it.
		transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Visitor Refresh Time: " + IdleNumber.FormatTimeB(TavernScript.SecondsPerRecover());


		/// upgrade drink stuff
		// update cost text
		transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(TavernScript.DrinkLevel + 1).StringVersionC();

		// if at max level, hide cost and upgrade buttons
		if (TavernScript.DrinkLevel >= 7)
		{
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
		}

		// update info texts
		transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + TavernScript.DrinkLevel;
		// The visitor level cap shown is the square of the drink level, so drink level 3 shows 9
		// and level 7 shows 49.
		transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + (TavernScript.DrinkLevel * TavernScript.DrinkLevel);

	}

	// called when scene is first loaded, pickup which tavern was clicked
	public void SetData(string type)
	{
		// The type string must match exactly and is case-sensitive. Any other value leaves every
		// flag false, so the menu behaves as the tavern and Start fills the labels.
		if (type == "Forest")
		{
			// The flag is set before any cost text is built, because upgradeCost reads it to pick
			// the multiplier.
			inForest = true;
			transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Forest Upgrades";

			/// upgrade beds stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(ForestScript.BedQuantityLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (ForestScript.BedQuantityLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + ForestScript.BedQuantityLevel;
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + ForestScript.MaxBeds();


			/// upgrade stools stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(ForestScript.StoolLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (ForestScript.StoolLevel >= 6)
			{
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + ForestScript.StoolLevel;
			// Same capacity rule as the tavern: stool level + 1.
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + ForestScript.StoolLevel);


			/// upgrade food stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(ForestScript.FoodLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (ForestScript.FoodLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + ForestScript.FoodLevel;
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Visitor Refresh Time: " + IdleNumber.FormatTimeB(ForestScript.SecondsPerRecover());


			/// upgrade drink stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(ForestScript.DrinkLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (ForestScript.DrinkLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + ForestScript.DrinkLevel;
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + (ForestScript.DrinkLevel * ForestScript.DrinkLevel);
		}
		else if (type == "Graveyard")
		{
			inGraveyard = true;
			transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Graveyard Upgrades";

			/// upgrade beds stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(GraveyardScript.BedQuantityLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (GraveyardScript.BedQuantityLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + GraveyardScript.BedQuantityLevel;
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + GraveyardScript.MaxBeds();


			/// upgrade stools stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(GraveyardScript.StoolLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (GraveyardScript.StoolLevel >= 6)
			{
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + GraveyardScript.StoolLevel;
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + GraveyardScript.StoolLevel);


			/// upgrade food stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(GraveyardScript.FoodLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (GraveyardScript.FoodLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + GraveyardScript.FoodLevel;
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Visitor Refresh Time: " + IdleNumber.FormatTimeB(GraveyardScript.SecondsPerRecover());


			/// upgrade drink stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(GraveyardScript.DrinkLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (GraveyardScript.DrinkLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + GraveyardScript.DrinkLevel;
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + (GraveyardScript.DrinkLevel * GraveyardScript.DrinkLevel);
		}
		else if (type == "Factory")
		{
			inFactory = true;
			transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Factory Upgrades";

			/// upgrade beds stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(FactoryScript.BedQuantityLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (FactoryScript.BedQuantityLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + FactoryScript.BedQuantityLevel;
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + FactoryScript.MaxBeds();


			/// upgrade stools stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(FactoryScript.StoolLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (FactoryScript.StoolLevel >= 6)
			{
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + FactoryScript.StoolLevel;
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (1 + FactoryScript.StoolLevel);


			/// upgrade food stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(FactoryScript.FoodLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (FactoryScript.FoodLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + FactoryScript.FoodLevel;
			// The Factory labels its refresh line as a machine refresh. The value still comes from
			// SecondsPerRecover.
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Machine Refresh Time: " + IdleNumber.FormatTimeB(FactoryScript.SecondsPerRecover());


			/// upgrade drink stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(FactoryScript.DrinkLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (FactoryScript.DrinkLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + FactoryScript.DrinkLevel;
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + (FactoryScript.DrinkLevel * FactoryScript.DrinkLevel);

		}
		else if (type == "Nest")
		{
			inNest = true;
			transform.Find("Frame").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Nest Upgrades";

			/// upgrade beds stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(NestScript.BedQuantityLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (NestScript.BedQuantityLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + NestScript.BedQuantityLevel;
			transform.Find("Frame").transform.Find("UpgradeBedsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Recruits: " + NestScript.MaxBeds();


			/// upgrade stools stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(NestScript.StoolLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (NestScript.StoolLevel >= 6)
			{
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + NestScript.StoolLevel;
			transform.Find("Frame").transform.Find("UpgradeStoolsButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitors: " + (NestScript.StoolLevel);


			/// upgrade food stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(NestScript.FoodLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (NestScript.FoodLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + NestScript.FoodLevel;
			// The Nest labels its refresh line as a dragon refresh, using its own
			// SecondsPerRecover.
			transform.Find("Frame").transform.Find("UpgradeFoodButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Dragon Refresh Time: " + IdleNumber.FormatTimeB(NestScript.SecondsPerRecover());


			/// upgrade drink stuff
			// update cost text
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "Cost: " + upgradeCost(NestScript.DrinkLevel + 1).StringVersionC();

			// if at max level, hide cost and upgrade buttons
			if (NestScript.DrinkLevel >= 7)
			{
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextCost").transform.GetComponent<Text>().text = "MAX";
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.GetComponent<Button>().gameObject.SetActive(false);
				transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("Text").gameObject.SetActive(false);
			}

			// update info texts
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextTitle").transform.GetComponent<Text>().text = "Lv. " + NestScript.DrinkLevel;
			transform.Find("Frame").transform.Find("UpgradeDrinksButton").transform.Find("TextDescription").transform.GetComponent<Text>().text = "Maximum Visitor Level: " + (NestScript.DrinkLevel * NestScript.DrinkLevel);
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
