using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps an object as JSON in a PlayerPrefs string.
/// </summary>
public static class PlayerPrefsX
{
    /// <summary>
    /// isSaveNow: write PlayerPrefs to disk at once.
    /// </summary>
    public static void SetClass<T>(string key, T value, bool isSaveNow)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        if (isSaveNow)
            PlayerPrefs.Save();
    }

    /// <summary>
    /// Throws when the key holds nothing readable.
    /// </summary>
    public static T GetClass<T>(string key)
    {
        T value = JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key));
        if (value == null)
            throw new System.FormatException("PlayerPrefsX: no class under " + key);
        return value;
    }
}
