using System;

namespace Assets.Scripts.Controllers.ZoneSystem.ZoneApi
{
    /// <summary>
    /// What a zone tells the creatures living in it.
    /// </summary>
    [Serializable]
    public class NavZoneApi
    {
        public NavZoneApiState State;
    }
}
