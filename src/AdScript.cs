using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

/// <summary>
/// Rewarded ads on the building and story screens: a finished ad gives what 5 gems would.
/// </summary>
public class AdScript : MonoBehaviour
{
	const string PLACEMENT = "rewardedVideo";

	public static bool AdReady()
	{
		return Advertisement.IsReady(PLACEMENT);
	}

	public void ShowAd(string type, GameObject caller)
	{
		Advertisement.Show(PLACEMENT, new ShowOptions { resultCallback = result =>
		{
			if (result == ShowResult.Finished)
				Reward(type, caller);
		} });
	}

	// "Timeline", "<Building>VisitingHeroes" (new visitors) or "<Building>Heroes" (recovery cleared).
	void Reward(string type, GameObject caller)
	{
		if (type == "Timeline")
		{
			// Counts the refresh and saves, as the gem path does.
			caller.SendMessage("SetNewRandomTimeline");
		}
		else
		{
			bool visitors = type.EndsWith("VisitingHeroes");
			List<HeroData> heroes = TavernScript.Heroes;
			System.Action setNewHeroes = TavernScript.SetNewHeroes;
			switch (type.Replace(visitors ? "VisitingHeroes" : "Heroes", ""))
			{
				case "Forest":
					heroes = ForestScript.Heroes;
					setNewHeroes = ForestScript.SetNewHeroes;
					break;
				case "Graveyard":
					heroes = GraveyardScript.Heroes;
					setNewHeroes = GraveyardScript.SetNewHeroes;
					break;
				case "Factory":
					heroes = FactoryScript.Heroes;
					setNewHeroes = FactoryScript.SetNewHeroes;
					break;
				case "Nest":
					heroes = NestScript.Heroes;
					setNewHeroes = NestScript.SetNewHeroes;
					break;
			}
			if (visitors)
			{
				setNewHeroes();
			}
			else
			{
				foreach (HeroData h in heroes)
				{
					h.secondsToRecover = 0;
				}
			}
			caller.SendMessage("SetOldHeroes");
			caller.SendMessage("SetBeds");
		}
		TownScript.SetResourceTextGlobal();
		new SaveData().Save();
	}
}
