/*
 * Sets up a shared Google Play saved-games controller and can show a warning dialog with the
 * cloud-save-success text key.
 */
using System.Collections.Generic;
using Assets.Scripts.UI.MainMenuControllers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Controllers
{
    public class CloudSaveController : MonoBehaviour
    {
        /// <summary>
        /// Static, so the first Initialize call creates and initialises it once and every later
        /// instance reuses it with the first game manager.
        /// </summary>
        private static GooglePlaySavedGamesController _googleCloudSaveSystem;
        private GameManager _gameManager;

        public void Initialize(GameManager gameManager)
        {
            _gameManager = gameManager;

            if (_googleCloudSaveSystem == null)
            {
                _googleCloudSaveSystem = new GooglePlaySavedGamesController();
                _googleCloudSaveSystem.Initialize(_gameManager);
            }
        }

        public void LoadGame()
        {
        }

        public void Save()
        {
        }
        
        private void OnLevelSaved(bool success)
        {
            var panel = UiMenuPanel.ShowPanel("WarningDialogPanel") as UiWarningDialogPanel;
            panel.Init(new Dictionary<string, object>() 
            { 
                {"text", "ui-cloud_save_successful" }
            });
        }
    }
}
