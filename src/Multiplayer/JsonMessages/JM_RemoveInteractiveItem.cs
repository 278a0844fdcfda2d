using System;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    /// <summary>
    /// Removes ground-placed interactive objects by their global ids.
    /// </summary>
    [Serializable]
    public class JM_RemoveInteractiveItem
    {
        public List<int> ItemIds = new List<int>();
    }
}
