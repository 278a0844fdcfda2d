using System.Collections.Generic;
using Assets.Scripts.Controllers.Characters;
using UnityEngine;

namespace Assets.Scripts.Controllers.ZoneSystem
{
    /// <summary>
    /// Moves a creature along CurrentPath, a list of corners, on the ground plane. There is no
    /// navigation mesh: a path is a straight line to its target, a single corner.
    /// </summary>
    public class NavigationAgent : MonoBehaviour
    {
        private const float Gravity = -9.8f;

        public float MoveSpeed;
        public List<Vector3> CurrentPath;

        private BasicLifeForm _lifeForm;

        public void Initialize(BasicLifeForm lifeForm)
        {
            _lifeForm = lifeForm;
        }

        /// <summary>
        /// Waypoint: a random waypoint of the habitat; Player: where the player stands now; GoBack: the
        /// habitat's centre.
        /// </summary>
        public void UpdatePath(PathTarget target)
        {
            Vector3 end;
            if (target == PathTarget.Player)
                end = _lifeForm.Player.CachedTransform.position;
            else if (target == PathTarget.GoBack)
                end = _lifeForm.Habitat.transform.position;
            else
                end = _lifeForm.Habitat.GetRandomPoint();
            CurrentPath = new List<Vector3> { end };
        }

        /// <summary>
        /// Steps MoveSpeed * deltaTime towards the next corner. At the end the path is cleared; a
        /// walk between waypoints goes on to a new waypoint instead.
        /// </summary>
        public void MoveOnPath(PathTarget target)
        {
            if (CurrentPath == null)
                return;
            var dt = Time.deltaTime;
            var cachedTransform = _lifeForm.CachedTransform;
            var toCorner = CurrentPath[0] - cachedTransform.position;
            toCorner.y = 0;
            var distance = toCorner.magnitude;
            var step = MoveSpeed * dt;
            var move = Vector3.zero;
            if (distance > 0)
            {
                cachedTransform.rotation = Quaternion.LookRotation(toCorner);
                move = toCorner * (Mathf.Min(step, distance) / distance);
            }
            if (_lifeForm.CharController != null)
            {
                if (!_lifeForm.CharController.isGrounded)
                    move.y = Gravity * dt;
                _lifeForm.CharController.Move(move);
            }
            else
            {
                cachedTransform.position += move;
            }

            if (distance > step)
                return;
            CurrentPath.RemoveAt(0);
            if (CurrentPath.Count == 0)
            {
                CurrentPath = null;
                if (target == PathTarget.Waypoint)
                    UpdatePath(target);
            }
        }
    }
}
