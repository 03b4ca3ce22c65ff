using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class AlchemistScript : MonoBehaviour {

	public static GameObject Prefab;

	public static int CurrentIndex = 1;

	public Item i1, i2, i3;

	private int cost = 5;

	private void Start() {
		Prefab = this.gameObject;
	}

	private void Update() {
	}

	public static void CloseOpen() {
		Destroy(GameObject.Find("AlchemistPrefab(Clone)").gameObject);
		TownScript.objectClicked = true;
		
		// The old prefab is destroyed and a fresh one is built so the screen starts over with no
		// picked items and the default cost.
		GameObject panel = (GameObject)Instantiate(Resources.Load("AlchemistPrefab"));
		panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	public static void Close() {
		Destroy(GameObject.Find("AlchemistPrefab(Clone)").gameObject);
		TownScript.objectClicked = false;
	}

	public void ClickMix() {

		if (PrimaryData._gems.toDouble() < cost) {
			TextScript.ShowTempLabel("Not enough gems to perform this recipe!", 1f);
			return;
		}

		// ResultingItem is checked before anything is spent, so a combination with no result costs
		// nothing.
		if (ResultingItem() == null) {
			TextScript.ShowTempLabel("That combination does not yield any new item!", 1f);
			return;
		}

		// Gems are removed from all three inputs before they are consumed.
		i1.RemoveGem();
		i2.RemoveGem();
		i3.RemoveGem();
		
		PrimaryData._gems.SubtractNumber(cost);

		// The result is computed after RemoveGem, so it reflects the inputs once their gems are
		// gone.
		Item newItem = ResultingItem();

		// Location 1 means the player inventory; any other value is treated as storage.
		if (i1.location == 1)
			InventoryScript.inventory.Remove(i1);
		else
			StorageScript.inventory.Remove(i1);
		
		if (i2.location == 1)
			InventoryScript.inventory.Remove(i2);
		else
			StorageScript.inventory.Remove(i2);

		if (i3.location == 1)
			InventoryScript.inventory.Remove(i3);
		else
			StorageScript.inventory.Remove(i3);

		InventoryScript.AddItem(newItem, true);

		TextScript.ShowText("Alchemy Successful!", "You've successfully combined:\n" + i1.Name () + "\n" + i2.Name() + "\n" + i3.Name() + "\n\nResulting item: " + newItem.Name());

		// Slots are cleared before Close so nothing still refers to the consumed items.
		i1 = i2 = i3 = null;

		Close();
		TownScript.SetResourceTextGlobal();
		// Saving comes last, after the inputs are removed, the new item is added and the gem count
		// has dropped.
		new SaveData().Save();
	}

	/// <summary>
	/// Upgrade levels each ingredient adds to equipment; unknown names add 0.
	/// </summary>
	private int bonusNum(Item item) {
		switch (item._name) {
		case "Iron Ore":
			return 1;
		case "Iron Ingot":
			return 4;
		case "Steel Ingot":
			return 10;
		case "Orichalcum Ingot":
			return 30;
		case "Mithril Ingot":
			return 90;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Highest bonus level the equipment may reach with this ingredient; unknown names give 0,
	/// which blocks upgrades whose total stays above 0.
	/// </summary>
	private int maxUpgradeLevel(Item item) {
		switch (item._name) {
		case "Iron Ore":
			return 100;
		case "Iron Ingot":
			return 200;
		case "Steel Ingot":
			return 350;
		case "Orichalcum Ingot":
			return 1000;
		case "Mithril Ingot":
			return 10000;
		default:
			return 0;
		}
	}

	private bool ItemIsEpicOrLegendary(Item i) {
		return i.rarity == (int)ItemRarity.epic || i.rarity == (int)ItemRarity.legendary;
	}

	// Returns NULL if items are wrong or same AND if new item does not exist
	// Else, returns the resulting item
	private Item ResultingItem() {

		if (i1 == null || i2 == null || i3 == null)
			return null;
		
		/* TABLETS OF POWER -> TABLET OF ASCENSION */
		if (i1.type == (int)Item.TYPE.DISABLED && i1.Name() == i2.Name() && i1.Name() == i3.Name() && i1.tier == i2.tier && i1.tier == i3.tier) {
			// Three identical tablets of one tier give the same tablet one tier higher, e.g. three
			// tier 2 tablets give one tier 3 tablet.
			return new Item(i1._name, string.Empty, string.Empty, Color.white, (int)Item.TYPE.DISABLED, 0) { tier = i1.tier + 1 };
		}

		/* MEGA-BOOST JEWELS -> SUSTAINED-BOOST JEWEL */
		if (i1._name == i2._name && i1._name == i3._name && i1.Name ().Contains("Mega-Boost Jewel")) {
			return new Item("Sustained Boost Jewel", string.Empty, string.Empty, Color.white, (int)Item.TYPE.CONSUMABLE, 0);
		}

		/* USEABLE CONSUMABLES SECTION */
		if (i1.consumableNotUseable || i2.consumableNotUseable || i3.consumableNotUseable) {

			// Three of the same material refine it one step; any other name, Mithril included, has
			// no result.
			if (i1._name == i2._name && i1._name == i3._name) { //Same 3 items
				switch (i1._name) {
				case "Iron Ore":
					return new Item("Iron Ingot", string.Empty, string.Empty, Color.white, (int)Item.TYPE.CONSUMABLE, 0);
				case "Iron Ingot":
					return new Item("Steel Ingot", string.Empty, string.Empty, Color.white, (int)Item.TYPE.CONSUMABLE, 0);
				case "Steel Ingot":
					return new Item("Orichalcum Ingot", string.Empty, string.Empty, Color.white, (int)Item.TYPE.CONSUMABLE, 0);
				case "Orichalcum Ingot":
					return new Item("Mithril Ingot", string.Empty, string.Empty, Color.white, (int)Item.TYPE.CONSUMABLE, 0);
				case "Ascension Ingot":
					return new Item("Tablet of Ascension", string.Empty, string.Empty, Color.white, (int)Item.TYPE.DISABLED, 0);
				case "Ascension Ore":
					return new Item("Ascension Ingot", string.Empty, string.Empty, Color.white, (int)Item.TYPE.CONSUMABLE, 0);
				default:
					return null;
				}
			} else {

				// Ascension Ore and Ingot
				if (i1._name == "Ascension Ore" || i2._name == "Ascension Ore" || i3._name == "Ascension Ore") //There is at least one Ascension Ore
					return null;
				
				else if (i1._name == "Ascension Ingot" || i2._name == "Ascension Ingot" || i3._name == "Ascension Ingot") { //There is at least one Ascension Ingot
					// The Ascension Ingot keeps the rarity 2 or 3 item and moves in the prefix and
					// suffix of a rarity 1 item of the same type.
					if (i1._name == "Ascension Ingot") {//1 is the Ascension Ingot
						if (i2.type != i3.type) //Need the same item types
							return null;

						if (i2.isEquipment() && ItemIsEpicOrLegendary(i2) && i3.isEquipment() && i3.rarity == 1) { //Epic or Legendary Equip and Normal Equip
							Item newItem = i2.Copy();
							newItem._prefix = i3._prefix;
							newItem._suffix = i3._suffix;
							newItem.SetEquipmentValues();

							return newItem;
						}

						if (i3.isEquipment() && ItemIsEpicOrLegendary(i3) && i2.isEquipment() && i2.rarity == 1) {
							Item newItem = i3.Copy();
							newItem._prefix = i2._prefix;
							newItem._suffix = i2._suffix;
							newItem.SetEquipmentValues();
							
							return newItem;
						}
					}
					if (i2._name == "Ascension Ingot") {//2 is the Ascension Ingot
						if (i1.type != i3.type) //Need the same item types
							return null;
						
						if (i1.isEquipment() && ItemIsEpicOrLegendary(i1) && i3.isEquipment() && i3.rarity == 1) { //Epic or Legendary Equip and Normal Equip
							Item newItem = i1.Copy();
							newItem._prefix = i3._prefix;
							newItem._suffix = i3._suffix;
							newItem.SetEquipmentValues();
							
							return newItem;
						}
						
						if (i3.isEquipment() && ItemIsEpicOrLegendary(i3) && i1.isEquipment() && i1.rarity == 1) {
							Item newItem = i3.Copy();
							newItem._prefix = i1._prefix;
							newItem._suffix = i1._suffix;
							newItem.SetEquipmentValues();
							
							return newItem;
						}
					}
					if (i3._name == "Ascension Ingot") {//3 is the Ascension Ingot
						if (i1.type != i2.type) //Need the same item types
							return null;
						
						if (i2.isEquipment() && ItemIsEpicOrLegendary(i2) && i1.isEquipment() && i1.rarity == 1) { //Epic or Legendary Equip and Normal Equip
							Item newItem = i2.Copy();
							newItem._prefix = i1._prefix;
							newItem._suffix = i1._suffix;
							newItem.SetEquipmentValues();
							
							return newItem;
						}
						
						if (i1.isEquipment() && ItemIsEpicOrLegendary(i1) && i2.isEquipment() && i2.rarity == 1) {
							Item newItem = i1.Copy();
							newItem._prefix = i2._prefix;
							newItem._suffix = i2._suffix;
							newItem.SetEquipmentValues();
							
							return newItem;
						}
					}
				}
				else {
					if (i1.consumableNotUseable && i2.consumableNotUseable && i3.isEquipment()) { //i1 & i2 == Useable Consumables, i3 == Equip
						// Both ingredients must allow the new level, so the smaller cap of the two
						// applies; e.g. level 95 plus Iron Ore and Iron Ingot gives 100, which
						// fits Iron Ore's cap of 100.
						if (i3.bonusLevel + bonusNum(i1) + bonusNum(i2) > maxUpgradeLevel(i1) || i3.bonusLevel + bonusNum(i1) + bonusNum(i2) > maxUpgradeLevel(i2)) {
							return null;
						}

						Item newItem = i3.Copy();
						newItem.bonusLevel += bonusNum(i1) + bonusNum(i2);
						newItem.SetEquipmentValues();
						
						return newItem;
					}
					
					if (i1.consumableNotUseable && i3.consumableNotUseable && i2.isEquipment()) { //i1 & i3 == Useable Consumables, i2 == Equip
						if (i2.bonusLevel + bonusNum(i1) + bonusNum(i3) > maxUpgradeLevel(i1) || i2.bonusLevel + bonusNum(i1) + bonusNum(i3) > maxUpgradeLevel(i3)) {
							return null;
						}
						
						Item newItem = i2.Copy();
						newItem.bonusLevel += bonusNum(i1) + bonusNum(i3);
						newItem.SetEquipmentValues();
						
						return newItem;
					}
					
					if (i2.consumableNotUseable && i3.consumableNotUseable && i1.isEquipment()) { //i2 & i3 == Useable Consumables, i1 == Equip
						if (i1.bonusLevel + bonusNum(i2) + bonusNum(i3) > maxUpgradeLevel(i2) || i1.bonusLevel + bonusNum(i2) + bonusNum(i3) > maxUpgradeLevel(i3)) {
							return null;
						}
						
						Item newItem = i1.Copy();
						newItem.bonusLevel += bonusNum(i2) + bonusNum(i3);
						newItem.SetEquipmentValues();
						
						return newItem;

					}
				}
			}
			return null;
		}

		/* EOUSEABLE CONSUMABLES SECTION */


		/* LOOT SECTION */


		/* 1st INGREDIENT CHECKING */
		if (i1.type == i2.type && i1.type == i3.type) { //Check if all 3 items have the same type

			// Any rarity 2 item blocks prefix and suffix merging.
			if (i1.rarity == (int)ItemRarity.epic || i2.rarity == (int)ItemRarity.epic || i3.rarity == (int)ItemRarity.epic)//If any of the items are of rarity 2, resulting item should stay the same/useless
				return null;
			
			// Rebuilding each item from its name and type checks rarity again apart from the saved
			// rarity field.
			Item temp = new Item(i1._name, string.Empty, string.Empty, Color.white, i1.type, 0);
			if (temp.rarity == (int)ItemRarity.epic) //Just in case they copied and changed the legit item save
				return null;
			
			temp = new Item(i2._name, string.Empty, string.Empty, Color.white, i2.type, 0);
			if (temp.rarity == (int)ItemRarity.epic) //Just in case they copied and changed the legit item save
				return null;
			
			temp = new Item(i3._name, string.Empty, string.Empty, Color.white, i3.type, 0);
			if (temp.rarity == (int)ItemRarity.epic) //Just in case they copied and changed the legit item save
				return null;
			
			temp = null;
			/* EOND INGREDIENT CHECKING */
			
			string validPrefix = string.Empty; //Empty means no valid prefix
			string validSuffix = string.Empty; //Empty means no valid suffix
			
			//Prefix check - checks if any of the prefixes mix
			if (i1._prefix == i2._prefix && i1._prefix != i3._prefix) {
				validPrefix = i1._prefix;
			}
			else if (i2._prefix == i3._prefix && i2._prefix != i1._prefix) {
				validPrefix = i2._prefix;
			}
			else if (i1._prefix == i3._prefix && i1._prefix != i2._prefix) {
				validPrefix = i1._prefix;
			}
			
			
			//Suffix check - checks if any of the suffixes mix
			if (i1._suffix == i2._suffix && i1._suffix != i3._suffix) {
				validSuffix = i1._suffix;
			}
			else if (i2._suffix == i3._suffix && i2._suffix != i1._suffix) {
				validSuffix = i2._suffix;
			}
			else if (i1._suffix == i3._suffix && i1._suffix != i2._suffix) {
				validSuffix = i1._suffix;
			}
			
			// With no valid prefix or suffix there is no recipe.
			if (validPrefix == string.Empty && validSuffix == string.Empty) { //No valid mixes, no formula
				return null;
			}
			
			if (validPrefix != string.Empty) {
				
				Item newItem;

				/* New Item Copying */

				//The item without the matching prefix is copied
				if (validPrefix != i3._prefix) {
					newItem = i3.Copy ();
				} else if (validPrefix != i2._prefix) {
					newItem = i2.Copy ();
				} else {
					newItem = i1.Copy ();
				}

				/* End of copying item with validPrefix */
				
				newItem._prefix = validPrefix;
				
				if (validSuffix != string.Empty)
					newItem._suffix = validSuffix;
				
				newItem.SetEquipmentValues(); //View the new set values
				
				return newItem;
			}
			
			else if (validSuffix != string.Empty) {/* New Item Copying */

				// For type 1000, two items with "Active" in their names block suffix merging.
				if (i1.type == 1000) {
					//If any 2 of the 3 items have active stats -> return null
					
					if (i1._name.Contains("Active") && i2._name.Contains("Active"))
						return null;
					if (i1._name.Contains("Active") && i3._name.Contains("Active"))
						return null;
					if (i2._name.Contains("Active") && i3._name.Contains("Active"))
						return null;
					
				}
				
				Item newItem;

				//The item without the matching suffix is copied
				if (validSuffix != i3._suffix) {
					newItem = i3.Copy ();

				} else if (validSuffix != i2._suffix) {
					newItem = i2.Copy ();
				} else {
					newItem = i1.Copy ();
				}

				/* End of copying item with validSuffix */
				
				newItem._suffix = validSuffix;
				
				if (validPrefix != string.Empty)
					newItem._prefix = validPrefix;
				
				newItem.SetEquipmentValues(); //View the new set values
				
				return newItem;
			}
		}
		/* EOD LOOT SECTION */
		
		return null;
	}

	private bool ItemAlreadySet(Item i) {
		if (i == i1 || i == i2 || i == i3)
			return true;

		return false;
	}

	/* ITEM PICKING SECTION */

	public void ClickSetItem(int index) {
	
		// A second click while the list is open just closes it without changing CurrentIndex.
		if (transform.Find("ItemListPrefab").gameObject.activeSelf) {
			transform.Find("ItemListPrefab").gameObject.SetActive(false);
			return;
		}
		
		CurrentIndex = index;

		// Inventory candidates are tablets below tier 5, Mega-Boost Jewels and unusable
		// consumables; items kept by the player or already in a slot are never offered.
		List<Item> list = InventoryScript.inventory.Where(x => (x.type == (int)Item.TYPE.DISABLED && x.tier < 5 || x._name == "Mega-Boost Jewel" || x.consumableNotUseable) && !ItemAlreadySet(x) && !x.MarkedToKeep).ToList();

		foreach (Item j in InventoryScript.inventory) {
			// Inventory gear is offered when it has a prefix or suffix or rarity 2 or 3 (type 500
			// excepted), and only while no skill gem is attached.
			if (j._prefix != string.Empty || j._suffix != string.Empty || (j.rarity == (int)ItemRarity.epic || j.rarity == (int)ItemRarity.legendary) && j.type != (int)ItemType.rune) {
				if (!j.MarkedToKeep && !ItemAlreadySet(j) && j.AttachedSkillGem == string.Empty)
					list.Add (j);
			}
		}

		// Storage adds only tablets below tier 5 and unusable consumables, never gear or jewels.
		foreach (Item i in StorageScript.inventory) {
			if (i.type == (int)Item.TYPE.DISABLED && i.tier < 5 || i.consumableNotUseable) {
				if (!ItemAlreadySet(i) && !i.MarkedToKeep)
					list.Add (i);
			}
		}


		ItemListScript itemList = transform.Find("ItemListPrefab").transform.GetComponent<ItemListScript>();
		itemList.SetInventory(list, 11, null); //The number 11 represents the AlchemistScript itself

		transform.Find("ItemListPrefab").gameObject.SetActive(true);
	}

	public void FinishSetItem() {
		transform.Find("ItemListPrefab").gameObject.SetActive(false);

		if (i1 != null && i2 != null && i3 != null) {
			transform.Find("MixButton").gameObject.SetActive(true);

			// The result's name decides the price, so ore refining and any result with "Ingot" in
			// its name costs 2 gems and everything else 5.
			if (ResultingItem() != null && ResultingItem().Name().Contains("Ingot")) {
				transform.Find("MixButton").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text =
					"Mix ~ 2 Gems";
				cost = 2;
			} else {
				transform.Find("MixButton").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text =
					"Mix ~ 5 Gems";
				cost = 5;
			}
		} else
			transform.Find("MixButton").gameObject.SetActive(false);
	}
}
