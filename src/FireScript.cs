using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Confirmation dialog for dismissing a hero. Equipment goes back to the inventory, and the
/// hero is removed from the first building list that holds it.
/// </summary>
public class FireScript : MonoBehaviour {

	bool clicked = false;
	GameObject tavernObject;
	HeroData hero;



	public void SetHero(HeroData h, GameObject tavern)
	{
		hero = h;
		tavernObject = tavern;
	}
	//Close
	public void ClickClose()
	{
		if(!clicked)
		{
			clicked = true;
			gameObject.transform.GetComponent<Animator>().SetTrigger("Close");
			Destroy(gameObject, 1.0f);
		}
	}
	public void ClickYes()
	{
		// The clicked guard keeps a double press from refunding equipment twice.
		if(!clicked)
		{
			//Remove hero, refund things, etc.
			foreach(Item i in hero.AllEquipment())
			{
				InventoryScript.AddItem(i, true);
			}
			// The building object passed to SetHero must carry the script that matches the list
			// holding the hero, or the GetComponent call returns null.
			if(TavernScript.Heroes.Contains(hero))
			{
				TavernScript.Heroes.Remove(hero);
				tavernObject.transform.GetComponent<TavernScript>().SetBeds();
			}
			else if(ForestScript.Heroes.Contains(hero))
			{
				ForestScript.Heroes.Remove(hero);
				tavernObject.transform.GetComponent<ForestScript>().SetBeds();
			}
			else if(GraveyardScript.Heroes.Contains(hero))
			{
				GraveyardScript.Heroes.Remove(hero);
				tavernObject.transform.GetComponent<GraveyardScript>().SetBeds();
			}
			else if(FactoryScript.Heroes.Contains(hero))
			{
				FactoryScript.Heroes.Remove(hero);
				tavernObject.transform.GetComponent<FactoryScript>().SetBeds();
			}
			else if(NestScript.Heroes.Contains(hero))
			{
				NestScript.Heroes.Remove(hero);
				tavernObject.transform.GetComponent<NestScript>().SetBeds();
			}
			SaveData a = new SaveData();
			a.Save();
			ClickClose();
			clicked = true;
		}
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
