using UnityEngine;

public class GraphicFunctions : MonoBehaviour
{
	/// <summary>
	/// Covers the screen with the fade (out, then in) and removes it once the fade's second is over.
	/// </summary>
	public static void FadeOutIn()
	{
		GameObject fade = (GameObject)Instantiate(Resources.Load("FadePrefab"));
		fade.transform.SetParent(GameObject.Find("Canvas").transform, false);
		Destroy(fade, 1f);
	}
}
