using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// A body of water given by this object's Collider; the top of its bounds is the surface.
    /// </summary>
    public class WaterVolumeController : MonoBehaviour
    {
        public float SurfaceHeight
        {
            get { return GetComponent<Collider>().bounds.max.y; }
        }

        public bool Contains(Vector3 point)
        {
            return GetComponent<Collider>().bounds.Contains(point);
        }

        /// <summary>
        /// True when the point lies over or in the water, seen from above.
        /// </summary>
        public bool Covers(Vector3 point)
        {
            var bounds = GetComponent<Collider>().bounds;
            return point.x >= bounds.min.x && point.x <= bounds.max.x && point.z >= bounds.min.z && point.z <= bounds.max.z;
        }
    }
}
