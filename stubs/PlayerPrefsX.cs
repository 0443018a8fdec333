// Stand-in for the PlayerPrefsX helper script: a bool kept in PlayerPrefs as an int, 1 for true.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }
}
