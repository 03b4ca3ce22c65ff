/*
 * Keeps one persistent instance that loads a language's strings from an XML text asset and answers
 * lookups by key, falling back to the key itself. LoadLocalizedText must run before lookups return
 * translations, and it sets the ready flag when it finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;

public class LocalizationManager : MonoBehaviour
{
    public const int ENGLISH = 0;
    public const int SPANISH = 1;
    private string missingTextString = "Localized text not found";

    public static LocalizationManager instance;
    public int currentLanguageID = ENGLISH;
    private bool isReady = false;

    Dictionary<string, string> localizedText;

    private void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its own game
        // object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// Unknown ids fall back to English.
    /// </summary>
    public static string LanguageName(int language)
    {
        switch (language)
        {
            case ENGLISH: return "English";
            case SPANISH: return "Spanish";
        }
        return "English";
    }
    public void LoadLocalizedText(string language)
    {
        // Each call builds a fresh dictionary, so loading a second language replaces the first
        // instead of merging with it.
        localizedText = new Dictionary<string, string>();

        TextAsset file = Resources.Load("Localization/" + language) as TextAsset;

        XDocument doc = XDocument.Parse(file.text);

        // Dictionary.Add throws on a repeated key, so a duplicate key attribute stops loading
        // before the ready flag is set.
        foreach (var el in doc.Element("Language").Elements())
        {
            //this is why the key is an attribute now.  special characters in the key like . will break the whole doc otherwise
            localizedText.Add(el.Attribute("key").Value, el.Value); 
        }

        Debug.Log("Data loaded, " + language + " dictionary contains: " + localizedText.Count + " entries");
        isReady = true;
    }

    public string GetText(string key)
    {
        return GetLocalizedValue(key);
    }

    public string GetLocalizedValue(string key)
    {
        if (localizedText == null)
        {
            return key;
        }
        // Example: before any load, or for a key absent from the file, GetLocalizedValue returns
        // the key unchanged.
        string result = key;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }
        return result;
    }

    public bool GetIsReady()
    {
        return isReady;
    }

}
