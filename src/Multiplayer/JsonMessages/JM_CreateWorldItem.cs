using System;
using System.Collections.Generic;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    /// <summary>
    /// Creates world items. CurrentFreeId is the sender's next free id,
    /// -1 when it sent none.
    /// </summary>
    [Serializable]
    public class JM_CreateWorldItem
    {
        public List<JM_WorldObjectData> Items = new List<JM_WorldObjectData>();
        public int CurrentFreeId = -1;
    }
}
