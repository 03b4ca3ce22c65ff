using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of one hero. Opened from a visitor slot (tavernObject set: Recruit / One-Time Hire),
/// from a bed (tavernBedObject set: Add to Party / Release) or from the Training Grounds.
/// </summary>
public class HeroPanelScript : MonoBehaviour
{
	public bool inTavern;
	public bool inForest;
	public bool inGraveyard;
	public bool inFactory;
	public bool inNest;
	public GameObject tavernBuildingObject;
	public int tavernIndex;
	public GameObject tavernObject;
	public GameObject tavernBedObject;

	// The hero shown and the index it was opened with, kept so an equip can redraw the panel.
	public HeroData hero;
	public int heroIndex;

	public void SetData(HeroData h, int index)
	{
		hero = h;
		heroIndex = index;
		Transform frame = transform.Find("Frame");
		frame.Find("Image").transform.GetComponent<Image>().sprite = h.sprites[1];
		frame.Find("textClass").transform.GetComponent<Text>().text = h.ClassName();
		frame.Find("textLevel").transform.GetComponent<Text>().text = "Lv. " + h.Level;
		frame.Find("textTP").transform.GetComponent<Text>().text = "TP: " + h.TP;
		frame.Find("textStats").transform.GetComponent<Text>().text = "HP: " + h.HP + "/" + h.maxHP + "\nAttack: " + h.attack + "\nDefense: " + h.defense + "\nSpeed: " + h.speed + "\nMagic: " + h.magic;
		string[] slots = { "Weapon", "Armor", "Helm", "Shield", "Boots" };
		Item[] worn = { h.weapon, h.armor, h.helm, h.shield, h.boots };
		for (int i = 0; i < slots.Length; i++)
		{
			frame.Find("text" + slots[i]).transform.GetComponent<Text>().text = slots[i] + ": " + (worn[i] == null ? "None" : worn[i].Name());
		}
	}

	// Recruit for a visitor, "Add to Party" for a bed hero.
	public void ClickRecruit()
	{
		if (tavernBedObject != null)
		{
			if (hero.secondsToRecover > 0)
			{
				TextScript.ShowTempLabel("This Hero is still recovering!", 2f);
				return;
			}
			if (PrimaryData.HeroList().Contains(hero))
			{
				TextScript.ShowTempLabel("This Hero is already in your party!", 2f);
				return;
			}
			if (JoinParty())
				Finish();
			return;
		}
		HeroData[] visitors;
		int maxBeds;
		List<HeroData> heroes = Building(out visitors, out maxBeds);
		IdleNumber cost = new IdleNumber(100 * hero.Level);
		if (!PrimaryData._gold.IsGreaterThanOrEqualTo(cost))
		{
			TextScript.ShowTempLabel("Not enough gold!", 2f);
			return;
		}
		if (heroes.Count >= maxBeds)
		{
			TextScript.ShowTempLabel("No room for another recruit!", 2f);
			return;
		}
		PrimaryData._gold.SubtractNumber(cost);
		heroes.Add(hero);
		int classIndex = PrimaryData.unlockedHeroClasses.IndexOf(hero.classNum);
		if (classIndex < 0)
		{
			PrimaryData.unlockedHeroClasses.Add(hero.classNum);
			PrimaryData.unlockedHeroLevels.Add(hero.Level);
		}
		else
		{
			PrimaryData.unlockedHeroLevels[classIndex] = Math.Max(PrimaryData.unlockedHeroLevels[classIndex], hero.Level);
		}
		visitors[tavernIndex] = null;
		// The first recruit of the tutorial blocks the tavern again, so its Close points to the Map.
		if (inTavern && !StoryScript.TutorialsShown[StoryScript.HERO_RECRUIT_TUTORIAL])
			TavernScript.clickBlocked = true;
		StoryScript.TutorialsShown[StoryScript.HERO_RECRUIT_TUTORIAL] = true;
		Finish();
	}

	// A visitor joins the party as a free guest; for a bed hero this is "Release", refused while
	// the hero is in the party or training, where the refunded equipment would stay on.
	public void ClickOneTimeHire()
	{
		if (tavernBedObject != null)
		{
			if (PrimaryData.HeroList().Contains(hero) || hero.training)
			{
				TextScript.ShowTempLabel(hero.training ? "This Hero is training!" : "This Hero is in your party!", 2f);
				return;
			}
			GameObject fire = (GameObject)Instantiate(Resources.Load("FirePrefab"));
			fire.transform.SetParent(GameObject.Find("Canvas").transform, false);
			fire.transform.GetComponent<FireScript>().SetHero(hero, tavernBuildingObject);
			ClickClose();
			return;
		}
		if (!JoinParty())
			return;
		HeroData[] visitors;
		int maxBeds;
		Building(out visitors, out maxBeds);
		visitors[tavernIndex] = null;
		Finish();
	}

	// A sparring hero leaves the party, as TrainingScript.RemoveHero puts it back under timeline 7.
	public void ClickTrain()
	{
		if (tavernObject != null)
		{
			TextScript.ShowTempLabel("Recruit this Hero first!", 2f);
			return;
		}
		if (hero.training)
		{
			TrainingScript.RemoveHero(hero);
		}
		else if (TrainingScript.hero1 != null && TrainingScript.hero2 != null)
		{
			TextScript.ShowTempLabel("The Training Grounds are full!", 2f);
			return;
		}
		else
		{
			int slot = Array.IndexOf(Party(), hero) + 1;
			if (slot > 0)
				SetParty(slot, null);
			TrainingScript.SetHero(hero, TrainingScript.hero1 == null ? 1 : 2);
		}
		Finish();
	}

	public void ClickEquip()
	{
		if (tavernObject != null)
		{
			TextScript.ShowTempLabel("Recruit this Hero first!", 2f);
			return;
		}
		GameObject list = (GameObject)Instantiate(Resources.Load("ItemListPrefab"));
		list.transform.SetParent(GameObject.Find("Canvas").transform, false);
		list.transform.GetComponent<ItemListScript>().SetInventory(InventoryScript.inventory.Where(x => x.isEquipment() || x.type == (int)ItemType.rune).ToList(), 1, this);
	}

	public void ClickClose()
	{
		TownScript.heroClicked = false;
		Destroy(gameObject);
	}

	// The building the panel came from: its owned heroes, its visitors and its bed count.
	List<HeroData> Building(out HeroData[] visitors, out int maxBeds)
	{
		if (inForest)
		{
			visitors = ForestScript.visitingHeroes;
			maxBeds = ForestScript.MaxBeds();
			return ForestScript.Heroes;
		}
		if (inGraveyard)
		{
			visitors = GraveyardScript.visitingHeroes;
			maxBeds = GraveyardScript.MaxBeds();
			return GraveyardScript.Heroes;
		}
		if (inFactory)
		{
			visitors = FactoryScript.visitingHeroes;
			maxBeds = FactoryScript.MaxBeds();
			return FactoryScript.Heroes;
		}
		if (inNest)
		{
			visitors = NestScript.visitingHeroes;
			maxBeds = NestScript.MaxBeds();
			return NestScript.Heroes;
		}
		visitors = TavernScript.visitingHeroes;
		maxBeds = TavernScript.MaxBeds();
		return TavernScript.Heroes;
	}

	static HeroData[] Party()
	{
		return new HeroData[] { PrimaryData.hero1, PrimaryData.hero2, PrimaryData.hero3, PrimaryData.hero4 };
	}

	static void SetParty(int slot, HeroData h)
	{
		if (slot == 1)
			PrimaryData.hero1 = h;
		else if (slot == 2)
			PrimaryData.hero2 = h;
		else if (slot == 3)
			PrimaryData.hero3 = h;
		else
			PrimaryData.hero4 = h;
		TownScript.SetHero(h, slot);
	}

	// Puts the hero in the first free party slot; false when the party is full.
	bool JoinParty()
	{
		int slot = Array.IndexOf(Party(), null) + 1;
		if (slot == 0)
		{
			TextScript.ShowTempLabel("Your party is full!", 2f);
			return false;
		}
		SetParty(slot, hero);
		return true;
	}

	// Redraws the building's visitors and beds, saves and closes the panel.
	void Finish()
	{
		if (tavernBuildingObject != null)
		{
			tavernBuildingObject.SendMessage("SetOldHeroes");
			tavernBuildingObject.SendMessage("SetBeds");
		}
		TownScript.SetResourceTextGlobal();
		new SaveData().Save();
		ClickClose();
	}
}
