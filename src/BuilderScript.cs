using UnityEngine;

/// <summary>
/// Levels of the town's builder buildings.
/// </summary>
public class BuilderScript : MonoBehaviour
{
	public static int EnchanterLevel = 1;
	public static int JewelerLevel = 1;
	public static int TrainingLevel = 1;
}
