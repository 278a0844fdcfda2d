// Small working replacement of the NGUI plug-in: Localization (key to text in the chosen language).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The table is read once from the text resource "Localization" (Resources/Localization.json),
/// JSON of the form { "English": { "key": "text", ... }, "Russian": { ... } }. With no such
/// resource, or a key missing in the current language, Get returns the key itself.
/// </summary>
public static class Localization
{
    private static Dictionary<string, Dictionary<string, string>> _languages;

    private static Dictionary<string, Dictionary<string, string>> Languages
    {
        get
        {
            if (_languages == null)
            {
                _languages = new Dictionary<string, Dictionary<string, string>>();
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                JSONObject root = asset != null ? new JSONObject(asset.text) : new JSONObject();
                for (int i = 0; root.keys != null && i < root.keys.Count; i++)
                {
                    var table = new Dictionary<string, string>();
                    JSONObject texts = root.list[i];
                    for (int j = 0; texts.keys != null && j < texts.keys.Count; j++)
                    {
                        table[texts.keys[j]] = texts.list[j].str;
                    }
                    _languages[root.keys[i]] = table;
                }
            }
            return _languages;
        }
    }

    /// <summary>The current language, kept in PlayerPrefs under "Language"; English until one is chosen.</summary>
    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { PlayerPrefs.SetString("Language", value); }
    }

    public static string Get(string key)
    {
        Dictionary<string, string> table;
        string text;
        if (key != null && Languages.TryGetValue(language, out table) && table.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
