/// <summary>
/// Player options.
/// </summary>
public class Settings
{
	// Storage lists show pages of rows; off shows the whole storage on one page.
	public static bool PagedStorage = true;
}
