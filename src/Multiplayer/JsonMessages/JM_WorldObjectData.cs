using System;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    /// <summary>
    /// One object in a create message: the item (or the prefab for a resource spawner), its pose
    /// and its global id.
    /// </summary>
    [Serializable]
    public class JM_WorldObjectData
    {
        public string ItemId;
        public int ItemAmount;
        public string PrefabName;
        public float PosX;
        public float PosY;
        public float PosZ;
        public float RotX;
        public float RotY;
        public float RotZ;
        public int GlobalItemId;
    }
}
