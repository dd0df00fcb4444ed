using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Starts the device's loading indicator just before the next scene loads.
    /// </summary>
    public static void startDialog()
    {
        Handheld.StartActivityIndicator();
    }
}
