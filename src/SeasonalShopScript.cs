/*
 * Runs a seasonal shop where buttons spend PrimaryData.seasonalCurrency on equipment or a boss
 * hero. Which rewards and messages appear depends on the active timeline: 1000 uses pumpkin and
 * Halloween text, 1001 uses present and winter text. ClickButton handles equipment indices 1, 2, 4
 * and 5 inline (price check, deduction, item creation, inventory add) and sends indices 3 and 6 to
 * BuyCharacter. Start hides the boss button and label for any hero class already in
 * PrimaryData.unlockedHeroClasses, so an owned boss is not offered again.
 */
using UnityEngine;

public class SeasonalShopScript : MonoBehaviour {

	/// <summary>
	/// The index comes from the shop's buttons. Equipment prices are 1→500, 4→1000, 2→5000 and
	/// 5→10000. For example, with 700 currency, index 1 passes and leaves 200, while index 4 fails
	/// its check and shows the shortage message.
	/// </summary>
	public void ClickButton(int index)
	{
		switch (index)
		{
		case 1:		//500 pumpkins to Pumpkin Helm
		case 4:		//1000 pumpkins to Pumpkin Shield
		case 2:		//5000 pumpkins to Pumpkin Boots
		case 5:		//10000 pumpkins to Pumpkin Armor
			if ((index == 1 && PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(500)) || 
				(index == 4 && PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(1000)) || 
				(index == 2 && PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(5000)) || 
				(index == 5 && PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(10000)))
			{
				// Only one of these branches can match because index holds a single value. The
				// deduction happens before the item is built.
				if (index == 1)
					PrimaryData.seasonalCurrency.SubtractNumber(500);
				if (index == 4)
					PrimaryData.seasonalCurrency.SubtractNumber(1000);
				if (index == 2)
					PrimaryData.seasonalCurrency.SubtractNumber(5000);
				if (index == 5)
					PrimaryData.seasonalCurrency.SubtractNumber(10000);

				// The item starts as the index 1 reward and is replaced when index is 4, 2 or 5.
				// Every item is given zero sockets and added through InventoryScript.AddItem with
				// false.
				if(AlternateTimeline.HasTimeline(1000))
				{
					Item newItem = new Item("Pumpkin Helm", "", "", Color.white, 3, 0); newItem.numSockets = 0; if (index == 4) newItem = new Item("Pumpkin Shield", "", "", Color.white, 4, 0); newItem.numSockets = 0;
					if (index == 2) newItem = new Item("Pumpkin Boots", "", "", Color.white, 9, 0); newItem.numSockets = 0;
					if (index == 5) newItem = new Item("Pumpkin Armor", "", "", Color.white, 2, 0); newItem.numSockets = 0;
					InventoryScript.AddItem(newItem, false);
				}
				else if (AlternateTimeline.HasTimeline(1001))
				{
					// In the winter timeline, index 1 gives Elven Greaves, 4 gives Elven Helm, 2
					// gives Elven Chestplate and 5 gives Candy Cane.
					Item newItem = new Item("Elven Greaves", "", "", Color.white, 9, 0); newItem.numSockets = 0;
					if (index == 4) newItem = new Item("Elven Helm", "", "", Color.white, 3, 0); newItem.numSockets = 0;
					if (index == 2) newItem = new Item("Elven Chestplate", "", "", Color.white, 2, 0); newItem.numSockets = 0;
					if (index == 5) newItem = new Item("Candy Cane", "", "", Color.white, 1, 0); newItem.numSockets = 0;
					InventoryScript.AddItem(newItem, false);
				}
			}
			else
			{
				if(AlternateTimeline.HasTimeline(1000))
				{
					TextScript.ShowTempLabel ("Not enough pumpkins!", 1.0f);
				}
				else if (AlternateTimeline.HasTimeline(1001))
				{
					TextScript.ShowTempLabel ("Not enough presents!", 1.0f);
				}
				// Returning here skips the "Purchased" label and the resource text refresh below.
				return;
			}
			break;
		case 3:		//Purchase the first seasonal boss
			// BuyCharacter shows its own messages and refreshes resources, so these cases return
			// instead of reaching the shared equipment message.
			BuyCharacter(1);
			return;
		case 6:		//Purchase the second seasonal boss
			BuyCharacter(2);
			return;
		}

		//Show item purchased text, set resource text.
		if(AlternateTimeline.HasTimeline(1000))
		{
			TextScript.ShowTempLabel("Halloween Equipment Purchased!", 2.0f);
		}
		else if(AlternateTimeline.HasTimeline(1001))
		{
			TextScript.ShowTempLabel("Winter Equipment Purchased!", 2.0f);
		}
		// This refreshes the town's resource display so it shows the lowered seasonal currency.
		TownScript.SetResourceTextGlobal();
	}
	
	// Use this for initialization
	void Start () {
	
		// Each button and text pair is found by child name under "Frame". Transform.Find returns
		// null for a missing name, so renaming these objects in the scene makes these lines throw.
		if(AlternateTimeline.HasTimeline(1000))
		{
			//Disable bosses we already have
			if (PrimaryData.unlockedHeroClasses.Contains(2000))
			{
				transform.Find ("Frame").transform.Find("Button3").gameObject.SetActive(false);
				transform.Find ("Frame").transform.Find("Text1 (2)").gameObject.SetActive(false);
			}
			if (PrimaryData.unlockedHeroClasses.Contains(2001))
			{
				transform.Find ("Frame").transform.Find("Button6").gameObject.SetActive(false);
				transform.Find ("Frame").transform.Find("Text1 (5)").gameObject.SetActive(false);
			}
		}
		else if (AlternateTimeline.HasTimeline(1001))
		{

			//Disable bosses we already have
			if (PrimaryData.unlockedHeroClasses.Contains(2002))
			{
				transform.Find ("Frame").transform.Find("Button3").gameObject.SetActive(false);
				transform.Find ("Frame").transform.Find("Text1 (2)").gameObject.SetActive(false);
			}
			if (PrimaryData.unlockedHeroClasses.Contains(2003))
			{
				transform.Find ("Frame").transform.Find("Button6").gameObject.SetActive(false);
				transform.Find ("Frame").transform.Find("Text1 (5)").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Boss 1 maps to class 2000 in Halloween or 2002 in winter, and boss 2 maps to 2001 or 2003.
	/// Each season's hero goes into a different building list: GraveyardScript, ForestScript or
	/// TavernScript. Each building must have room (Heroes.Count below MaxBeds()) before any
	/// currency is taken.
	/// </summary>
	void BuyCharacter(int boss)
	{
		// Boss 1 costs 10000, boss 2 costs 50000. Ownership is checked before funds, so an owned
		// hero returns silently with no message.
		if (boss == 1)
		{
			if (AlternateTimeline.HasTimeline(1000))
			{//Buying Halloween's cool job character

				if (PrimaryData.unlockedHeroClasses.Contains(2000))
					return;
				else if (PrimaryData.seasonalCurrency.toDouble() < 10000)
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
					return;
				}
				else if (GraveyardScript.Heroes.Count >= GraveyardScript.MaxBeds())
				{
					TextScript.ShowTempLabel ("You should make sure the Jack O' Lantern has a grave at the cemetery, first!", 2.0f);
					return;
				}
				
				//Set resources
				PrimaryData.seasonalCurrency.SubtractNumber(10000);
				
				// The class is set first and stats are calculated afterwards, so CalculateStats
				// runs with the new class already assigned.
				HeroData newHero = new HeroData();
				newHero.SetClass(2000);
				newHero.CalculateStats();
				
				// The class and its starting level of 1 are appended in the same step, so
				// unlockedHeroClasses and unlockedHeroLevels receive their entries together and in
				// the same order.
				PrimaryData.unlockedHeroClasses.Add(2000);
				PrimaryData.unlockedHeroLevels.Add(1);
				GraveyardScript.Heroes.Add(newHero);
				
				TextScript.ShowTempLabel("Jack O' Lantern Unlocked!", 5.0f);
			}
			else if(AlternateTimeline.HasTimeline(1001))
			{//Buying Winter's cool job character

				if (PrimaryData.unlockedHeroClasses.Contains(2002))
					return;
				else if (PrimaryData.seasonalCurrency.toDouble() < 10000)
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
					return;
				}
				else if (ForestScript.Heroes.Count >= ForestScript.MaxBeds() || !ForestScript.unlocked)
				{
					TextScript.ShowTempLabel ("You should make sure the Holiday Teddy has a place at the Forest, first!", 2.0f);
					return;
				}
				
				//Set resources
				PrimaryData.seasonalCurrency.SubtractNumber(10000);
				
				HeroData newHero = new HeroData();
				newHero.SetClass(2002);
				newHero.CalculateStats();
				
				PrimaryData.unlockedHeroClasses.Add(2002);
				PrimaryData.unlockedHeroLevels.Add(1);
				ForestScript.Heroes.Add (newHero);
				
				TextScript.ShowTempLabel("Holiday Teddy Unlocked!", 5.0f);
			}
			
			TownScript.SetResourceTextGlobal();
			TownScript.objectClicked = false;
			// The shop closes after an unlock, or when no seasonal timeline is active; the returns
			// above leave it open. objectClicked is cleared first so the town accepts clicks again.
			Destroy(gameObject);
		}
		else if (boss == 2)
		{
			if(AlternateTimeline.HasTimeline(1000))
			{//Buying Halloween's boss that doesn't have a cool job

				if (PrimaryData.unlockedHeroClasses.Contains(2001))
					return;
				else if (PrimaryData.seasonalCurrency.toDouble() < 50000)
				{
					TextScript.ShowTempLabel("Not enough pumpkins!", 1.0f);
					return;
				}
				else if (GraveyardScript.Heroes.Count >= GraveyardScript.MaxBeds())
				{
					TextScript.ShowTempLabel ("You should make sure the Pumpkin-Head has a grave at the cemetery, first!", 2.0f);
					return;
				}

				//Set resources
				PrimaryData.seasonalCurrency.SubtractNumber(50000);
				
				// Pumpkin-Head is placed in the graveyard, like the Jack O' Lantern, and costs
				// 50000.
				HeroData newHero = new HeroData();
				newHero.SetClass(2001);
				newHero.CalculateStats();
				
				PrimaryData.unlockedHeroClasses.Add(2001);
				PrimaryData.unlockedHeroLevels.Add(1);
				GraveyardScript.Heroes.Add (newHero);
				
				TextScript.ShowTempLabel("Pumpkin Head Unlocked!", 5.0f);
			}
			else if(AlternateTimeline.HasTimeline(1001))
			{//Buying Winter's boss that doesn't have a cool job

				if (PrimaryData.unlockedHeroClasses.Contains(2003))
					return;
				else if (PrimaryData.seasonalCurrency.toDouble() < 50000)
				{
					TextScript.ShowTempLabel("Not enough presents!", 1.0f);
					return;
				}
				else if (TavernScript.Heroes.Count >= TavernScript.MaxBeds())
				{
					TextScript.ShowTempLabel ("You should make sure the Sinterklaas has a bed at the tavern, first!", 2.0f);
					return;
				}
				
				//Set resources
				PrimaryData.seasonalCurrency.SubtractNumber(50000);
				
				// This repeats the boss 1 steps for class 2003: deduct, build, calculate stats,
				// record the unlock, then place the hero.
				HeroData newHero = new HeroData();
				newHero.SetClass(2003);
				newHero.CalculateStats();
				
				PrimaryData.unlockedHeroClasses.Add(2003);
				PrimaryData.unlockedHeroLevels.Add(1);
				TavernScript.Heroes.Add (newHero);
				
				TextScript.ShowTempLabel("Sinterklaas Unlocked!", 5.0f);
			}
			
			TownScript.SetResourceTextGlobal();
			TownScript.objectClicked = false;
			Destroy(gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
