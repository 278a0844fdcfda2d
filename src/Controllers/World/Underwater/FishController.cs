using Assets.Scripts.Controllers.World.Spawn;
using UnityEngine;

namespace Assets.Scripts.Controllers.World.Underwater
{
    /// <summary>
    /// A fish swimming from one random point to the next around the player, or towards a fishing
    /// line while its spawner lures it. A caught fish is dead and stops; NeedToBeFree asks the
    /// spawner to remove it.
    /// </summary>
    public class FishController : MonoBehaviour
    {
        public float Speed = 1.5f;

        public bool IsDead;
        public bool NeedToBeFree;

        /// <summary>
        /// Squared distance to the line end in water, set by the spawner each frame.
        /// </summary>
        public float SqrDistToFishingRod;

        private FishSpawnController _spawner;
        private Transform _cachedTransform;
        private Vector3 _target;
        private bool _lured;

        public void Init(FishSpawnController spawner)
        {
            _spawner = spawner;
            _cachedTransform = transform;
            _target = spawner.GetRandomSwimPoint();
            SqrDistToFishingRod = float.MaxValue;
        }

        /// <summary>
        /// Swims to the point instead of its own target; lasts one frame, so the spawner repeats
        /// it while the line stays in water.
        /// </summary>
        public void Lure(Vector3 point)
        {
            _target = point;
            _lured = true;
        }

        private void Update()
        {
            if (IsDead)
            {
                return;
            }
            Vector3 position = _cachedTransform.position;
            if (!_lured && (_target - position).sqrMagnitude < 0.04f)
            {
                _target = _spawner.GetRandomSwimPoint();
            }
            _lured = false;

            Vector3 direction = _target - position;
            if (direction.sqrMagnitude > 0.0001f)
            {
                _cachedTransform.rotation = Quaternion.LookRotation(direction);
            }
            _cachedTransform.position = Vector3.MoveTowards(position, _target, Speed * Time.deltaTime);
        }
    }
}
