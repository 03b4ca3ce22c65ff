using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before 5 gems are spent. The type names what is bought: "<Building>Visitors",
/// "<Building>Heroes" or "Timeline"; the caller's own gem method does the rest.
/// </summary>
public class GemConfirmScript : MonoBehaviour
{
	string type;
	GameObject caller;

	public static void ShowConfirm(string type, GameObject caller)
	{
		GameObject dialog = (GameObject)Instantiate(Resources.Load("GemConfirmPrefab"));
		dialog.transform.SetParent(GameObject.Find("Canvas").transform, false);
		GemConfirmScript gcs = dialog.transform.GetComponent<GemConfirmScript>();
		gcs.type = type;
		gcs.caller = caller;
		string what = type == "Timeline" ? "refresh the timelines" : type.EndsWith("Heroes") ? "let your Heroes recover now" : "bring new visitors";
		dialog.transform.Find("Text").transform.GetComponent<Text>().text = "Spend 5 gems to " + what + "?";
	}

	public void ClickYes()
	{
		caller.SendMessage(type.EndsWith("Heroes") ? "TryGemHeroRefresh" : "TryGem");
		ClickNo();
	}

	public void ClickNo()
	{
		// The story screen allows a new confirm once this one is closed.
		StoryScript.gemClicked = false;
		Destroy(gameObject);
	}
}
