using UnityEngine;

/// <summary>
/// The player's progress and counters, kept in PlayerPrefs. LevelUnlock, the highest level the
/// player may pick, starts at 1.
/// </summary>
public class Preferences
{
    public static readonly Preferences Instance = new Preferences();

    public int Level
    {
        get { return PlayerPrefs.GetInt("Level"); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int LevelUnlock
    {
        get { return PlayerPrefs.GetInt("LevelUnlock", 1); }
        set { PlayerPrefs.SetInt("LevelUnlock", value); }
    }

    public int RateUs
    {
        get { return PlayerPrefs.GetInt("RateUs"); }
        set { PlayerPrefs.SetInt("RateUs", value); }
    }
}
