using System;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Game settings. The language is NGUI's Localization.language, which keeps it in PlayerPrefs.
    /// </summary>
    public class SettingsManager
    {
        /// <summary>
        /// The order in which SetNextLanguage cycles.
        /// </summary>
        private static readonly string[] Languages =
        {
            "English", "Russian", "Italian", "German", "French", "Spanish", "Portuguese", "Turkish", "Polish"
        };

        public string GetCurrentLanguage()
        {
            return Localization.language;
        }

        /// <summary>
        /// Switches the game to the next language, wrapping after the last one, and returns it.
        /// </summary>
        public string SetNextLanguage()
        {
            int index = Array.IndexOf(Languages, GetCurrentLanguage());
            Localization.language = Languages[(index + 1) % Languages.Length];
            return Localization.language;
        }
    }
}
