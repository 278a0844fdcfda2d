// Small working replacement of Unity Standard Assets: WaypointProgressTracker (moves a target along a circuit).
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Point to point progress: the target sits on the current waypoint of the circuit, and when the
    /// tracked object (this one) comes within pointToPointThreshold of it the target moves on to
    /// the next waypoint, back to the first after the last.
    /// </summary>
    public class WaypointProgressTracker : MonoBehaviour
    {
        private WaypointCircuit circuit;
        public float pointToPointThreshold = 4f;
        /// <summary>The object steered towards.</summary>
        public Transform target;

        private int _progressNum;

        /// <summary>Follows the given circuit from its first waypoint.</summary>
        public void SetWaypointCircuit(WaypointCircuit newCircuit)
        {
            circuit = newCircuit;
            _progressNum = 0;
            MoveTarget();
        }

        private void Update()
        {
            if (circuit == null)
            {
                return;
            }
            if ((target.position - transform.position).magnitude < pointToPointThreshold)
            {
                _progressNum = (_progressNum + 1) % circuit.Waypoints.Length;
            }
            MoveTarget();
        }

        private void MoveTarget()
        {
            Transform waypoint = circuit.Waypoints[_progressNum];
            target.position = waypoint.position;
            target.rotation = waypoint.rotation;
        }
    }
}
