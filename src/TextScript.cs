using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text dialogs (TextPrefab, TempLabelPrefab), the tutorial speaker panel (SpeakerTextPrefab) and
/// the store screen, each closed by ClickClose.
/// </summary>
public class TextScript : MonoBehaviour
{
	// The open tutorial speaker panel and the marker on its target, removed together.
	static GameObject speaker;
	static GameObject marker;

	static GameObject Open(string prefabName, string text)
	{
		GameObject dialog = (GameObject)Instantiate(Resources.Load(prefabName));
		dialog.transform.SetParent(GameObject.Find("Canvas").transform, false);
		dialog.transform.Find("Text").transform.GetComponent<Text>().text = text;
		return dialog;
	}

	public static void ShowText(string title, string text)
	{
		Open("TextPrefab", text).transform.Find("TextTitle").transform.GetComponent<Text>().text = title;
	}

	public static void ShowTempLabel(string text, float seconds)
	{
		Destroy(Open("TempLabelPrefab", text), seconds);
	}

	public static void RemoveTutorialTarget()
	{
		if (marker != null)
			Destroy(marker);
		if (speaker != null)
			Destroy(speaker);
		marker = null;
		speaker = null;
	}

	/// <summary>
	/// Shows the tutorial line on this speaker panel and marks the target to tap (none for null).
	/// </summary>
	public void SetTutorialText(string text, GameObject target)
	{
		RemoveTutorialTarget();
		speaker = gameObject;
		transform.Find("Text").transform.GetComponent<Text>().text = text;
		if (target != null)
		{
			marker = (GameObject)Instantiate(Resources.Load("TutorialTargetPrefab"));
			marker.transform.SetParent(target.transform, false);
		}
	}

	public void ClickClose()
	{
		Destroy(gameObject);
	}
}
