using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    /// <summary>
    /// A slot on a construction piece for one custom piece. Its Collider is what the player aims
    /// at; the owner turns it off while the slot is taken or construction mode is off.
    /// </summary>
    public class ConstructionCustomPartPlacer : MonoBehaviour
    {
        public Collider Collider;
    }
}
