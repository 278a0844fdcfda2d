/*
 * Moves a shark in straight lines at a fixed swim speed, either toward a random wander point
 * around its habitat or, while the player is in or under water and alive, straight at the player.
 * On reaching a wander point it picks a new one; on reaching the player it bites on a timer.
 */
using Assets.Scripts.Models;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Controllers.Characters 
{
    public class SharkController : MonoBehaviour
    {
        public GameObject Habitat;
        
        // Private

        private Transform _cachedTransform;
        private PlayerViewController _player;
        private Vector3 _targetPoint;
        private float _currentAttackTime = 0;
        private bool _playerIsTarget;
        private bool _initialized;
        /// <summary>
        /// Half-width of the square around the habitat where wander points are picked; 60 gives a
        /// 120 by 120 area.
        /// </summary>
        private float _habitatRange = 60;
        private float _swimSpeed = 4;
        private float _damagePoints = 20;

        private void Start()
        {
            _cachedTransform = transform;
            _player = FindObjectOfType<PlayerViewController>();
            FindTarget();
            _currentAttackTime = 0;
            _initialized = true;
        }

        private void Update()
        {
            if (!_initialized)
                return;
            var playerInWater = _player.MoveController.InWaterMode || _player.MoveController.UnderWaterMode;
            if (playerInWater && !_player.IsDead)
                _targetPoint =  _player.CachedTransform.position;
            var dirToTarget = _targetPoint - _cachedTransform.position;
            var sqrDist = dirToTarget.sqrMagnitude;
            var direction = dirToTarget.normalized;
            // Squared threshold 3 means the shark stops closing in at about 1.73 units.
            if (sqrDist > 3)
            {
                _cachedTransform.position += direction * (_swimSpeed * Time.deltaTime);
                _cachedTransform.LookAt(_targetPoint);
            }
            else if (!playerInWater || _player.IsDead)
            {
                // Once it reaches a wander point with the player out of the water or dead, the
                // shark picks a new random point.
                FindTarget();
            }
            else
            {
                AttackPlayer();
            }
            Debug.DrawLine(_cachedTransform.position, _targetPoint);
        }

        private void FindTarget()
        {
            _targetPoint = Habitat.transform.position;
            _targetPoint.x += Random.Range(-_habitatRange, _habitatRange);
            _targetPoint.z += Random.Range(-_habitatRange, _habitatRange);
            // Wander points sit at a fixed height of 4.5 whatever the habitat's own height.
            _targetPoint.y = 4.5f;
        }

        private void AttackPlayer()
        {
            // Damage lands once more than a second has accumulated near the player; the timer is
            // not reset when the shark moves away, so partial time carries over to the next bite.
            _currentAttackTime += Time.deltaTime;
            if (_currentAttackTime > 1)
            {
                _player.MakeDamage(_damagePoints);
                _currentAttackTime = 0;
            }
        }
    }
}
