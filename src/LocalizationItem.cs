/// <summary>
/// Serializable pair that maps one localization key to its translated text.
/// </summary>
[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
