using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Achievement progress and unlocks, kept in PlayerPrefs under "achievement_" + type.
    /// </summary>
    public class AchievementsController
    {
        private const string KeyPrefix = "achievement_";

        /// <summary>
        /// Adds steps to an incremental achievement, for example crafted planks.
        /// </summary>
        public void Increment(AchievementType type, int steps)
        {
            string key = KeyPrefix + type;
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + steps);
            Debug.Log("Achievement " + type + " progress " + PlayerPrefs.GetInt(key));
        }

        public void Unlock(AchievementType type)
        {
            PlayerPrefs.SetInt(KeyPrefix + type, 1);
            Debug.Log("Achievement " + type + " unlocked");
        }
    }
}
