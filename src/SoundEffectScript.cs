using UnityEngine;

/// <summary>
/// Sound effects. There is no audio output here, so each play is counted.
/// </summary>
public class SoundEffectScript : MonoBehaviour
{
	public static int closePlays;

	public static void PlayClose()
	{
		closePlays++;
	}
}
