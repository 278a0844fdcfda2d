using System;

namespace Assets.Scripts.Multiplayer.JsonMessages
{
    /// <summary>
    /// Creates ground-placed interactive objects. Its handler,
    /// WorldObjectsCreator.CreateGroundPlacementObjectIncoming, is empty, so it carries no fields.
    /// </summary>
    [Serializable]
    public class JM_CreateInteractiveItem
    {
    }
}
