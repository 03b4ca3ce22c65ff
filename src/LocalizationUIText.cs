using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizationUIText : MonoBehaviour
{

    public string key;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once at Start, so the label keeps this text if the language changes later.
        GetComponent<Text>().text = LocalizationManager.instance.GetText(key);
    }
}
