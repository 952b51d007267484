using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps any value as JSON in a PlayerPrefs string.
/// </summary>
public static class Prefs
{
    public static void SaveJson<T>(string key, T value)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
    }

    public static T LoadJson<T>(string key)
    {
        return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key));
    }
}
