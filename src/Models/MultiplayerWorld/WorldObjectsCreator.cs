/*
 * Turns local actions and incoming multiplayer messages into scene objects: world items, resource
 * spawners, and ground-placed or farming objects. World items and spawners are registered in the
 * static WorldObjectsPool under global ids. Init must run before any create call, since it
 * supplies the GameManager and the GroundObjects parent that ground-placed objects are created
 * under. Incoming batches also reset the pool's next free id, either from the message or from the
 * highest id seen. Removal goes through the pool, which destroys the object.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Characters;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Multiplayer.JsonMessages;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.Models.MultiplayerWorld
{
    public class WorldObjectsCreator : MonoBehaviour
    {
        private GameManager _gameManager;
        /// <summary>
        /// Prefabs loaded through Resources, cached by name so each is loaded at most once.
        /// </summary>
        private Dictionary<string, GameObject> _prefabsDictionary = new Dictionary<string, GameObject>();
        private GameObject _groundPlacedRoot;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;

            _groundPlacedRoot = new GameObject("GroundObjects");
        }

        /// <summary>
        /// An itemId of -1 lets the pool assign the next free id. Any other value is kept, which is
        /// how items created from a message keep their GlobalItemId.
        /// </summary>
        public void CreateWorldItem(ItemHolder itemHolder, Vector3 position, Vector3 rotation, int itemId = -1)
        {
            GameObject newItem = null;
            WorldItem worldItem = null;

            newItem = GameResourcesManager.InstantiateFromReference(itemHolder.Item.DefaultSpawnPrefab);
            worldItem = newItem.GetComponent<WorldItem>();
            worldItem.Init(_gameManager, itemHolder);

            if (itemId != -1)
            {
                worldItem.GlobalId = itemId;
            }

            newItem.transform.position = position;
            newItem.transform.eulerAngles = rotation;

            WorldObjectsPool.AddWorldItem(worldItem, itemId);
        }

        /// <summary>
        /// Creates each item in the message under its global id, then sets the pool's next free id.
        /// When CurrentFreeId is -1, the next free id becomes one past the highest id: items 3, 7
        /// and 5 give 8, and an empty list gives 1 because the maximum starts at 0.
        /// </summary>
        public void CreateWorldItemIncoming(JM_CreateWorldItem message)
        {
            int maxGlobalId = 0;
            foreach (var itemData in message.Items)
            {
                ItemHolder itemHolder = new ItemHolder(FactoryManager.ItemBasePool.GetItem(itemData.ItemId),
                    itemData.ItemAmount, 0);
                CreateWorldItem(itemHolder, new Vector3(itemData.PosX, itemData.PosY, itemData.PosZ),
                    new Vector3(itemData.RotX, itemData.RotY, itemData.RotZ), itemData.GlobalItemId);

                if (itemData.GlobalItemId > maxGlobalId)
                {
                    maxGlobalId = itemData.GlobalItemId;
                }

                ConsoleLogger.Instance.ShowLogText("CreateWorldItem");
            }
            if (message.CurrentFreeId != -1)
            {
                WorldObjectsPool.FreeId = message.CurrentFreeId;
            }
            else
            {
                WorldObjectsPool.FreeId = maxGlobalId + 1;
            }
        }

        public void RemoveWorldItemIncoming(JM_RemoveWorldItem message)
        {
            foreach (int id in message.ItemIds)
            {
                WorldObjectsPool.RemoveWorldItem(id);
            }
        }

        public void RemoveWorldItem(WorldItem item)
        {
            WorldObjectsPool.RemoveWorldItem(item.GlobalId);
        }

        public void CreateGroundPlacementObject(ItemGroundPlaced item, Vector3 position, Vector3 rotation, int globalId = -1)
        {
            var newItem = GameResourcesManager.InstantiateFromReference(item.Prefab, _groundPlacedRoot);
            newItem.transform.position = position;
            newItem.transform.rotation = Quaternion.Euler(rotation);
            
            _gameManager.LevelManager.GroundPlacedItemsController.ItemPlaced(item, newItem);
        }

        public void CreateFarmingObject(ItemGroundPlaced item, Vector3 position, Vector3 rotation, int globalId = -1)
        {
            var newItem = GameResourcesManager.InstantiateFromReference(item.Prefab, _groundPlacedRoot);
            newItem.transform.position = position;
            newItem.transform.rotation = Quaternion.Euler(rotation);

            _gameManager.LevelManager.FarmingManager.ItemPlaced(item, newItem);
        }

        /// <summary>
        /// Only creates and places the object. Unlike the two methods above, it tells no controller
        /// about it, and the returned GameObject is left to the caller.
        /// </summary>
        public GameObject CreateAirdropObject(ItemGroundPlaced item, Vector3 position, Vector3 rotation)
        {
            var newItem = GameResourcesManager.InstantiateFromReference(item.Prefab, _groundPlacedRoot);
            newItem.transform.position = position;
            newItem.transform.rotation = Quaternion.Euler(rotation);
            return newItem;
        }

        public void CreateGroundPlacementObjectIncoming(JM_CreateInteractiveItem message)
        {
        }

        public void RemoveGroundPlacementObjectIncoming(JM_RemoveInteractiveItem message)
        {
            foreach (int id in message.ItemIds)
            {
                WorldObjectsPool.RemoveGroundPlacedItem(id);
            }
        }

        public void RemoveGroundPlacementObject(IBaseInteractive item)
        {
            WorldObjectsPool.RemoveGroundPlacedItem(item.GlobalId);
        }

        public void RemoveResourceSpawner(ResourceProducer item)
        {
        }

        /// <summary>
        /// Loads each spawner's prefab by name on first use and places it with the message's
        /// position and rotation. It registers the spawner in the pool under its global id before
        /// calling Init, then sets the next free spawner id the same way CreateWorldItemIncoming
        /// does.
        /// </summary>
        public void CreateResourceSpawnersIncoming(JM_CreateResourceSpawner message)
        {
            int maxGlobalId = 0;
            foreach (var spawnerData in message.Items)
            {
                if (!_prefabsDictionary.ContainsKey(spawnerData.PrefabName))
                {
                    if (!GameResourcesManager.Paths.ContainsKey(spawnerData.PrefabName))
                    {
                        // A prefab name with no known path ends the whole method: later entries
                        // are not created and the free spawner id is left unchanged.
                        return;
                    }
                    _prefabsDictionary[spawnerData.PrefabName] = Resources.Load<GameObject>(GameResourcesManager.Paths[spawnerData.PrefabName]);
                }
                var newResourceSpawner = GameObject.Instantiate(_prefabsDictionary[spawnerData.PrefabName], new Vector3(spawnerData.PosX, spawnerData.PosY, spawnerData.PosZ),
                    Quaternion.Euler(new Vector3(spawnerData.RotX, spawnerData.RotY, spawnerData.RotZ)));

                var resourceSpawner = newResourceSpawner.GetComponent<ResourceProducer>();
                resourceSpawner.GlobalId = spawnerData.GlobalItemId;
                // Registering with an explicit id keeps that id rather than drawing from
                // FreeResSpawnerId.
                WorldObjectsPool.AddResourceSpawner(resourceSpawner, resourceSpawner.GlobalId);
                resourceSpawner.Init(_gameManager);
                if (spawnerData.GlobalItemId > maxGlobalId)
                {
                    maxGlobalId = spawnerData.GlobalItemId;
                }

                ConsoleLogger.Instance.ShowLogText("CreateResSpawner");
            }
            if (message.CurrentFreeId != -1)
            {
                WorldObjectsPool.FreeResSpawnerId = message.CurrentFreeId;
            }
            else
            {
                WorldObjectsPool.FreeResSpawnerId = maxGlobalId + 1;
            }
        }

        public void RemoveResourceSpawnerIncoming(JM_RemoveResourceSpawner message)
        {
            foreach (int id in message.ItemIds)
            {
                WorldObjectsPool.RemoveResourceSpawner(id);
            }
        }
    }
}
