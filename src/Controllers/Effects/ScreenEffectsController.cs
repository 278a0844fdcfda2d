using UnityEngine;

namespace Assets.Scripts.Controllers.Effects
{
    /// <summary>
    /// Full-screen effects of the player's view: the underwater overlay is shown while the
    /// player is under water.
    /// </summary>
    public class ScreenEffectsController : MonoBehaviour
    {
        public GameObject UnderwaterEffect;

        private GameManager _gameManager;

        public void Initialize(GameManager gameManager)
        {
            _gameManager = gameManager;
            UnderwaterEffect.SetActive(false);
        }

        private void Update()
        {
            var underWater = _gameManager.LevelManager.Player.IsUnderWater;
            if (UnderwaterEffect.activeSelf != underWater)
                UnderwaterEffect.SetActive(underWater);
        }
    }
}
