using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// Marks a zone, given by this object's Collider, where the player may not build.
    /// </summary>
    public class NoConstructionZoneController : MonoBehaviour
    {
    }
}
