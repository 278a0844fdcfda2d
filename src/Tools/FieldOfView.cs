using System.Collections.Generic;
using Assets.Scripts.Controllers.Characters.Behaviours;
using UnityEngine;

namespace Assets.Scripts.Tools
{
    /// <summary>
    /// Each frame lists the targets (objects with ImTarget) this object sees: within ViewRadius,
    /// within ViewAngle around its forward direction, and with no other collider in between.
    /// </summary>
    public class FieldOfView : MonoBehaviour
    {
        public float ViewRadius = 150;
        [Range(0, 360)]
        public float ViewAngle = 90;
        public List<Transform> DetectedTargetsList = new List<Transform>();

        private void Update()
        {
            DetectedTargetsList.Clear();
            var minCos = Mathf.Cos(ViewAngle * 0.5f * Mathf.Deg2Rad);
            foreach (var target in FindObjectsOfType<ImTarget>())
            {
                var toTarget = target.transform.position - transform.position;
                var distance = toTarget.magnitude;
                var direction = toTarget / distance;
                if (distance > ViewRadius || Vector3.Dot(transform.forward, direction) < minCos)
                    continue;
                RaycastHit hit;
                if (!Physics.Raycast(new Ray(transform.position, direction), out hit, distance) ||
                    hit.transform == target.transform)
                    DetectedTargetsList.Add(target.transform);
            }
        }
    }
}
