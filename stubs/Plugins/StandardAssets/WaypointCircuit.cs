// Small working replacement of Unity Standard Assets: WaypointCircuit (a closed route of waypoints).
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        /// <summary>The route's points in order: this object's children.</summary>
        public Transform[] Waypoints
        {
            get
            {
                var children = new Transform[transform.childCount];
                for (int i = 0; i < children.Length; i++)
                {
                    children[i] = transform.GetChild(i);
                }
                return children;
            }
        }
    }
}
