namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Cloud saves through Google Play saved games. The Google Play SDK is not part of the
    /// project, so there is nothing to set up.
    /// </summary>
    public class GooglePlaySavedGamesController
    {
        public void Initialize(GameManager gameManager)
        {
        }
    }
}
