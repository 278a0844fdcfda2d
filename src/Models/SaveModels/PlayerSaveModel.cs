using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.SaveModels
{
    /// <summary>
    /// Saved player: time played, world time, pose, stats, skills and inventory.
    /// </summary>
    public class PlayerSaveModel
    {
        public int SaveVersion;
        public DateTime LogoutTs;
        public float CurrentCycleTime;
        public int CurrentGameDay;
        public Vector3 Position;
        public Vector3 Rotation;
        public int TotalSecondsPlayed;
        public int LastAirDropDay;
        public Dictionary<string, float> Stats;
        public Dictionary<string, float> Skills;
        public InventorySaveModel PlayerInventory;
    }
}
