using UnityEngine;

/// <summary>
/// Values kept on the device (PlayerPrefs), each key prefixed with PreFix, which is set to the
/// player's guid at login so that each player has their own values.
/// </summary>
public static class LocalStorage
{
    public static string PreFix = string.Empty;

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(PreFix + key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(PreFix + key, value);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(PreFix + key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(PreFix + key, value);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(PreFix + key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(PreFix + key);
    }
}
