using UnityEngine;

public class MagicScript : MonoBehaviour
{
    /// <summary>
    /// Static flag shared by every instance and kept across scene loads.
    /// </summary>
    public static bool unlocked = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
