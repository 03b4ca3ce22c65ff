/*
 * Backs one bed slot that displays a stored hero in the tavern, forest, graveyard, factory or
 * nest. Clicking the bed opens a hero panel linked back to this bed and its building, with Release
 * and Add to Party buttons. Each frame, the bed's level label shows the hero's remaining recovery
 * time, and shows the level again once recovery ends.
 */
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;

public class TavernBedScript : MonoBehaviour 
{
	public HeroData hero;
	public GameObject tavernObject;
	public bool inForest;
	public bool inGraveyard;
	public bool inFactory;
	public bool inNest;
	Text levelText;
	bool wasRecovering;

	public void SetData(HeroData h, GameObject tavern)
	{
		hero = h;
		tavernObject = tavern;
	}

	public void Click()
	{
		// Any open building or hero panel blocks the click. heroClicked is then set, so further
		// clicks are ignored while it stays set.
		if(TavernScript.clicked) return;
		if(ForestScript.clicked) return;
		if(FactoryScript.clicked) return;
		if(GraveyardScript.clicked) return;
		if(NestScript.clicked) return;
		if(TownScript.heroClicked) return;
		
		TownScript.heroClicked = true;

		GameObject panel = (GameObject)Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		panel.transform.SetParent(GameObject.Find("Canvas").transform, false);
		panel.transform.GetComponent<HeroPanelScript>().SetData(hero, -1);
		panel.transform.GetComponent<HeroPanelScript>().tavernBedObject = this.gameObject;
		panel.transform.GetComponent<HeroPanelScript>().tavernBuildingObject = tavernObject;
		panel.transform.Find("Frame").transform.Find("OneTimeHireButton").gameObject.SetActive(true);
		panel.transform.Find("Frame").transform.Find("OneTimeHireButton").transform.Find("Text").transform.GetComponent<Text>().text = "Release";
		panel.transform.Find("Frame").transform.Find("OneTimeHireButton").transform.GetComponent<Image>().color = Color.red;
		panel.transform.Find("Frame").transform.Find("RecruitButton").gameObject.SetActive(true);
		panel.transform.Find("Frame").transform.Find("RecruitButton").transform.Find("Text").transform.GetComponent<Text>().text = "Add to Party";

		// Add to Party is grayed out when the party already has four or more heroes or the hero is
		// still recovering.
		if(PrimaryData.HeroList().Count > 3 || hero.secondsToRecover > 0)
		{
			panel.transform.Find("Frame").transform.Find("RecruitButton").transform.GetComponent<Image>().color = Color.gray;
		}

		// The first location flag that is set wins; when none is set, the bed belongs to the
		// tavern.
		if(!inForest && !inGraveyard && !inFactory && !inNest)
		{
			panel.transform.GetComponent<HeroPanelScript>().inTavern = true;
		}
		else if(inForest)
		{
			panel.transform.GetComponent<HeroPanelScript>().inForest = true;
		}
		else if(inGraveyard)
		{
			panel.transform.GetComponent<HeroPanelScript>().inGraveyard = true;
		}
		else if(inFactory)
		{
			panel.transform.GetComponent<HeroPanelScript>().inFactory = true;
		}
		else if(inNest)
		{
			panel.transform.GetComponent<HeroPanelScript>().inNest = true;
		}
	}

	void Start()
	{
	}

	void Update()
	{
		//Creature recovering from fight
		if(hero != null && hero.secondsToRecover > 0)
		{
			wasRecovering = true;

			if(levelText == null)
			{
				levelText = gameObject.transform.Find("textLevel").transform.GetComponent<Text>();
			}

			// Counts down the remaining recovery time in the level label.
			levelText.text = IdleNumber.FormatTimeB(hero.secondsToRecover);
		}
		else if(hero != null && wasRecovering)
		{
			// After recovery ends, this branch hides the status image and restores the level.
			// wasRecovering is never cleared, so it runs again every frame.
			gameObject.transform.Find("Image").transform.Find("StatusImage").gameObject.SetActive(false);

			levelText.text = "Lv. " + hero.Level;
		}
	}
}
