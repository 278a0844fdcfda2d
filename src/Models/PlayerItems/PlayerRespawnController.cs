/*
 * Teleports the player to a respawn point, at most once per two minutes of wall-clock time; calls
 * inside that window are ignored. Initialize looks up the scene object by name once, and if it is
 * absent the player is placed at a fixed local position instead.
 */
using Assets.Scripts.Controllers;
using UnityEngine;
using System;

namespace Assets.Scripts.Models.PlayerItems
{
    public class PlayerRespawnController : MonoBehaviour
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first Respawn call always passes the cool-down
        /// check.
        /// </summary>
        private DateTime _lastRespawnTime;

        private GameObject _respawnPosition;
        private PlayerViewController _player;

        public void Initialize(GameManager gameManager)
        {
            _player = gameManager.LevelManager.Player;
            _respawnPosition = GameObject.Find("RespawnPosition");
        }

        public void Respawn()
        {
            TimeSpan timeSpan = DateTime.Now.Subtract(_lastRespawnTime);
            if (timeSpan.TotalSeconds > (2 * 60))
            {
                _lastRespawnTime = DateTime.Now;

                if (_respawnPosition != null)
                {
                    _player.CachedTransform.position = _respawnPosition.transform.position;
                }
                else
                {
                    _player.CachedTransform.localPosition = new Vector3(940f, 16f, 860f);
                }
            }
        }
    }
}
