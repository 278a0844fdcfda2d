using System;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    /// <summary>
    /// Removes world items by their global ids.
    /// </summary>
    [Serializable]
    public class JM_RemoveWorldItem
    {
        public List<int> ItemIds = new List<int>();
    }
}
