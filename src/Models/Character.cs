/*
 * Base component for a living character. Init must run first: it stores the game manager, stamps
 * StartGameTime with the current local time, and creates the stats manager, handing it this
 * character. Unity's per-frame Update forwards the frame time to OnUpdate, which subclasses
 * override. ProcessDeath only marks the character dead and leaves the rest to overrides.
 */
using System;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.PlayerStats;
using Assets.Scripts.UI.Craft;
using UnityEngine;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// Base of a living character: owns its stats, inventory, craft controller and play-time
    /// bookkeeping, and drives OnUpdate from Unity's Update.
    /// </summary>
    public class Character : MonoBehaviour
    {
        public GameManager GameManager { get; private set; }
        public Inventory Inventory { get; set; }
        public CraftController CraftController { get; set; }
        public PlayerStatsManager PlayerStatsManager { get; private set; }

        public bool IsDead { get; protected set; }
        public bool IsUnderWater { get; protected set; }

        public DateTime StartGameTime { get; set; }
        public int TotalSecondsPlayed { get; set; }
        public TimeSpan TimeDiffSinceLastLogin { get; set; }
        public int LastAirDropDay { get; set; }

        /// <summary>
        /// gameManager may be omitted, which leaves GameManager null.
        /// </summary>
        public virtual void Init(GameManager gameManager = null)
        {
            GameManager = gameManager;
            StartGameTime = DateTime.Now;

            PlayerStatsManager = new PlayerStatsManager();
            PlayerStatsManager.Initialize(this);
        }

        private void Update()
        {
            OnUpdate(Time.deltaTime);
        }

        protected virtual void OnUpdate(float deltaTime)
        {
        }

        public virtual void ProcessDeath()
        {
            IsDead = true;
        }
    }
}
