namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Cloud saves through Google Play saved games. The Google Play SDK is not part of the
    /// project, so it only keeps the game manager it is set up with.
    /// </summary>
    public class GooglePlaySavedGamesController
    {
        private GameManager _gameManager;

        public void Initialize(GameManager gameManager)
        {
            _gameManager = gameManager;
        }
    }
}
