using System.Collections.Generic;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Spawn;
using Assets.Scripts.Models;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Loads the level into the scene (world, starting raft, player) and drives the world's clock.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        private const string PlayerPrefab = "Player";
        private const string SpawnPointName = "RespawnPosition";
        private const string StartRaftReference = "StartRaft";

        public PlayerViewController Player { get; private set; }
        public WorldController WorldController { get; private set; }
        public SpawnPoolController SpawnPoolController { get; private set; }
        public WorldObjectsCreator WorldObjectsCreator { get; private set; }
        public ConstructionManager ConstructionManager { get; private set; }
        public GroundPlacedItemsController GroundPlacedItemsController { get; private set; }
        public FarmingManager FarmingManager { get; private set; }
        public FishSpawnController FishSpawnController { get; private set; }

        private bool _loaded;

        /// <summary>
        /// The world comes first, so the player is created standing on the rebuilt raft.
        /// </summary>
        public void LoadLevel(GameManager gameManager)
        {
            WorldController = new WorldController();
            WorldController.Init(gameManager);

            SpawnPoolController = new SpawnPoolController();
            SpawnPoolController.Init();

            WorldObjectsCreator = gameObject.AddComponent<WorldObjectsCreator>();
            WorldObjectsCreator.Init(gameManager);

            GroundPlacedItemsController = new GroundPlacedItemsController();
            FarmingManager = new FarmingManager();

            ConstructionManager = gameObject.AddComponent<ConstructionManager>();
            ConstructionManager.Init(gameManager);
            ConstructionManager.RebuildMapConstructions(ReadConstructions(gameManager.ReferencesManager.References[StartRaftReference]));

            Transform spawnPoint = GameObject.Find(SpawnPointName).transform;
            GameObject playerObject = GameResourcesManager.InstantiateFromReference(PlayerPrefab);
            // Named as in the scene: the helicopter's sight ray looks for an object named Player.
            playerObject.name = PlayerPrefab;
            playerObject.transform.position = spawnPoint.position;
            playerObject.transform.rotation = spawnPoint.rotation;
            // Set before Init: the player's parts look the player up through the level manager.
            Player = playerObject.GetComponent<PlayerViewController>();
            Player.Init(gameManager);

            FishSpawnController = gameObject.AddComponent<FishSpawnController>();
            FishSpawnController.Init(gameManager);

            _loaded = true;
        }

        /// <summary>
        /// Reads a JSON array of construction records, as ConstructionManager saves them.
        /// </summary>
        private static List<ConstructionObjectSaveModel> ReadConstructions(string json)
        {
            var constructions = new List<ConstructionObjectSaveModel>();
            foreach (var record in new JSONObject(json).list)
            {
                constructions.Add(new ConstructionObjectSaveModel(record));
            }
            return constructions;
        }

        private void Update()
        {
            if (_loaded)
            {
                WorldController.Update(Time.deltaTime);
            }
        }
    }
}
