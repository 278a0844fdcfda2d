using System.Collections.Generic;
using Assets.Scripts.Controllers.World.Underwater;
using Assets.Scripts.Models.PlayerItems;
using Assets.Scripts.Models.PlayerItems.ItemControllers;
using UnityEngine;

namespace Assets.Scripts.Controllers.World.Spawn
{
    /// <summary>
    /// Keeps up to MaxFish fish swimming under the surface around the player. While a fishing line
    /// is in the water the nearest fish swims to it, and NearFish is the nearest live fish within
    /// 3 units of the line end.
    /// </summary>
    public class FishSpawnController : MonoBehaviour
    {
        public string FishPrefab = "fish";
        public int MaxFish = 5;
        public float SpawnInterval = 2f;
        public float SwimRadius = 12f;
        public float SwimDepth = 0.5f;

        private const float NEAR_FISH_SQR_DIST = 9f;

        public FishController NearFish { get; set; }

        private readonly List<FishController> _fishes = new List<FishController>();
        private GameManager _gameManager;
        private float _waterLevel;
        private float _spawnTimer;

        /// <summary>
        /// The surface is the top of the sea's water volume, or 0 when the level has none.
        /// </summary>
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            var water = FindObjectOfType<WaterVolumeController>();
            _waterLevel = water != null ? water.SurfaceHeight : 0f;
        }

        public Vector3 GetRandomSwimPoint()
        {
            Vector3 center = _gameManager.LevelManager.Player.transform.position;
            Vector2 offset = Random.insideUnitCircle * SwimRadius;
            return new Vector3(center.x + offset.x, _waterLevel - SwimDepth, center.z + offset.y);
        }

        private void Update()
        {
            FreeFishes();

            _spawnTimer -= Time.deltaTime;
            if (_spawnTimer <= 0 && _fishes.Count < MaxFish)
            {
                _spawnTimer = SpawnInterval;
                SpawnFish();
            }

            UpdateNearFish();
        }

        /// <summary>
        /// Caught fish and fish left far behind the player are destroyed; new ones spawn nearby.
        /// </summary>
        private void FreeFishes()
        {
            Vector3 playerPos = _gameManager.LevelManager.Player.transform.position;
            float maxSqrDist = 4 * SwimRadius * SwimRadius;
            for (int i = _fishes.Count - 1; i >= 0; i--)
            {
                FishController fish = _fishes[i];
                if (fish == null)
                {
                    _fishes.RemoveAt(i);
                }
                else if (fish.NeedToBeFree
                    || (!fish.IsDead && (fish.transform.position - playerPos).sqrMagnitude > maxSqrDist))
                {
                    _fishes.RemoveAt(i);
                    Destroy(fish.gameObject);
                }
            }
        }

        private void SpawnFish()
        {
            GameObject fishObject = GameResourcesManager.InstantiateFromReference(FishPrefab);
            fishObject.transform.position = GetRandomSwimPoint();
            FishController fish = fishObject.GetComponent<FishController>();
            fish.Init(this);
            _fishes.Add(fish);
        }

        private void UpdateNearFish()
        {
            Vector3 rodPoint;
            bool lineInWater = TryGetLineInWater(out rodPoint);
            FishController nearest = null;
            float nearestSqrDist = float.MaxValue;
            foreach (var fish in _fishes)
            {
                if (fish.IsDead)
                {
                    continue;
                }
                fish.SqrDistToFishingRod = lineInWater
                    ? (fish.transform.position - rodPoint).sqrMagnitude
                    : float.MaxValue;
                if (lineInWater && fish.SqrDistToFishingRod < nearestSqrDist)
                {
                    nearest = fish;
                    nearestSqrDist = fish.SqrDistToFishingRod;
                }
            }

            if (nearest != null)
            {
                nearest.Lure(new Vector3(rodPoint.x, _waterLevel - SwimDepth, rodPoint.z));
            }
            NearFish = nearestSqrDist < NEAR_FISH_SQR_DIST ? nearest : null;
        }

        /// <summary>
        /// The line end counts only while a rod is held and its end lies on the surface: the rod puts
        /// it there when its ray finds the water; a line hanging over the raft ends elsewhere.
        /// </summary>
        private bool TryGetLineInWater(out Vector3 rodPoint)
        {
            rodPoint = Vector3.zero;
            BaseItemController itemController =
                _gameManager.LevelManager.Player.PlayerEquipmentController.GetCurrentItemController();
            if (itemController is RaftFishingRodController)
            {
                rodPoint = (itemController as RaftFishingRodController).PrevInWaterPos;
            }
            else if (itemController is RodItemController)
            {
                rodPoint = (itemController as RodItemController).PrevInWaterPos;
            }
            else
            {
                return false;
            }
            return rodPoint != Vector3.zero && Mathf.Abs(rodPoint.y - _waterLevel) < 0.01f;
        }
    }
}
