/// <summary>
/// Holds integer affinity codes and a modifier that returns zero for every pair.
/// </summary>
public class Affinities {

	public const int NONE	= 0;
	public const int FIRE	= 1;

	public static float Modifier(int attackingAffinity, int defendingAffinity) {
		return 0f;	
	}
}
