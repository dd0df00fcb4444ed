using UnityEngine;

/// <summary>
/// The saved settings, read and written through PlayerPrefs so that a later start sees them.
/// </summary>
public class Preferences
{
    static Preferences instance;

    public static Preferences Instance
    {
        get
        {
            if (instance == null)
                instance = new Preferences();
            return instance;
        }
    }

    // Level 1 until one is saved.
    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int Twice
    {
        get { return PlayerPrefs.GetInt("Twice", 0); }
        set { PlayerPrefs.SetInt("Twice", value); }
    }
}
