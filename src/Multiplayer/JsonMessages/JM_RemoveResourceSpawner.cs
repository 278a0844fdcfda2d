using System;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    /// <summary>
    /// Removes resource spawners by their global ids.
    /// </summary>
    [Serializable]
    public class JM_RemoveResourceSpawner
    {
        public List<int> ItemIds = new List<int>();
    }
}
