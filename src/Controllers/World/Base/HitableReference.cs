using UnityEngine;

namespace Assets.Scripts.Controllers.World.Base
{
    /// <summary>
    /// Put on a child collider: points to the object (an IHitable) that takes the hits.
    /// </summary>
    public class HitableReference : MonoBehaviour
    {
        public MonoBehaviour HitableObject;
    }
}
