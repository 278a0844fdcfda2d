/*
 * Holds data that does not depend on the player. Init builds the common parameters, handing them
 * the GameManager, then the settings and social managers.
 */
using Assets.Scripts.Models;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Player-independent game data: common parameters, settings and social services.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// These stay null until Init runs.
        /// </summary>
        public PlayerCommonParameters CommonParameters { get; private set; }
        public SettingsManager SettingsManager { get; private set; }
        public SocialManager SocialManager { get; private set; }

        public void Init(GameManager gameManager)
        {
            CommonParameters = new PlayerCommonParameters();
            CommonParameters.Initialize(gameManager);

            SettingsManager = new SettingsManager();
            SocialManager = new SocialManager();
        }
    }
}
