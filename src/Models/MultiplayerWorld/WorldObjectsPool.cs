/*
 * Keeps process-wide registries of world items, resource spawners, interactive ground objects and
 * animals, each keyed by a global id with its own next-free counter. Dictionaries are created
 * lazily on first use, so every method works without setup. Adding with -1 draws the next counter
 * value and advances it. Adding with an explicit id stores under that id without touching the
 * counter, so whoever supplies ids must also set the counter, as the incoming-message handlers do.
 * ClearWorld empties three of the pools and resets their counters.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Characters;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Interactive;
using UnityEngine;

namespace Assets.Scripts.Models.MultiplayerWorld
{
    public class WorldObjectsPool
    {
        /// <summary>
        /// Next id handed out for a world item added with -1; the three counters below play the
        /// same role for their pools.
        /// </summary>
        public static int FreeId;
        public static int FreeResSpawnerId;
        public static int FreeInteractiveObjId;
        public static int FreeAnimalId;

        public static Dictionary<int, WorldItem> WorldItemsPool;
        public static Dictionary<int, ResourceProducer> ResourceSpawnersPool;
        public static Dictionary<int, IBaseInteractive> InteractiveObjectsPool;
        public static Dictionary<int, BasicLifeForm> AnimalsPool;

        public static void AddWorldItem(WorldItem item, int globalId = -1)
        {
            if (WorldItemsPool == null)
            {
                WorldItemsPool = new Dictionary<int, WorldItem>();
            }

            // For example, with FreeId 4 the item is stored and tagged as 4, and FreeId becomes 5.
            // An explicit id replaces any item already stored under it without destroying that
            // item.
            if (globalId == -1)
            {
                WorldItemsPool[FreeId] = item;
                item.GlobalId = FreeId;
                FreeId++;
            }
            else
            {
                WorldItemsPool[globalId] = item;
                item.GlobalId = globalId;
            }
        }

        public static void RemoveWorldItem(int globalId)
        {
            if (WorldItemsPool == null)
            {
                WorldItemsPool = new Dictionary<int, WorldItem>();
            }
            if (WorldItemsPool.ContainsKey(globalId))
            {
                // The object is destroyed before its entry is removed; an unknown id only logs an
                // error.
                WorldItemsPool[globalId].DestroyObject();
                WorldItemsPool.Remove(globalId);
            }
            else
            {
                Debug.LogError("World item with ID " + globalId + " not found");
            }
        }

        public static void AddResourceSpawner(ResourceProducer item, int globalId = -1)
        {
            if (ResourceSpawnersPool == null)
            {
                ResourceSpawnersPool = new Dictionary<int, ResourceProducer>();
            }

            if (globalId == -1)
            {
                ResourceSpawnersPool[FreeResSpawnerId] = item;
                item.GlobalId = FreeResSpawnerId;
                FreeResSpawnerId++;
            }
            else
            {
                ResourceSpawnersPool[globalId] = item;
                item.GlobalId = globalId;
            }
        }

        public static void RemoveResourceSpawner(int globalId)
        {
            if (ResourceSpawnersPool == null)
            {
                ResourceSpawnersPool = new Dictionary<int, ResourceProducer>();
            }
            if (ResourceSpawnersPool.ContainsKey(globalId))
            {
                // A spawner already in its destroy state is only unregistered, not destroyed a
                // second time.
                if (!ResourceSpawnersPool[globalId].OnDestroyState)
                {
                    ResourceSpawnersPool[globalId].DestroyObject();
                }
                ResourceSpawnersPool.Remove(globalId);
            }
            else
            {
                Debug.LogError("World item with ID " + globalId + " not found");
            }
        }

        public static void AddGroundPlacedItem(IBaseInteractive item, int globalId = -1)
        {
            if (InteractiveObjectsPool == null)
            {
                InteractiveObjectsPool = new Dictionary<int, IBaseInteractive>();
            }

            if (globalId == -1)
            {
                InteractiveObjectsPool[FreeInteractiveObjId] = item;
                item.GlobalId = FreeInteractiveObjId;
                FreeInteractiveObjId++;
            }
            else
            {
                InteractiveObjectsPool[globalId] = item;
                item.GlobalId = globalId;
            }
        }

        public static void RemoveGroundPlacedItem(int globalId)
        {
            if (InteractiveObjectsPool == null)
            {
                InteractiveObjectsPool = new Dictionary<int, IBaseInteractive>();
            }
            if (InteractiveObjectsPool.ContainsKey(globalId))
            {
                // The GameObject is read before the entry is removed, then destroyed through
                // Unity, which finishes at the end of the frame.
                var groundPlacedItem = InteractiveObjectsPool[globalId].MainGameObject;
                InteractiveObjectsPool.Remove(globalId);
                Object.Destroy(groundPlacedItem);
            }
            else
            {
                Debug.LogError("Interactive item with ID " + globalId + " not found");
            }
        }

        public static void AddLifeForm(BasicLifeForm item, int globalId = -1)
        {
            if (AnimalsPool == null)
            {
                AnimalsPool = new Dictionary<int, BasicLifeForm>();
            }

            if (globalId == -1)
            {
                AnimalsPool[FreeAnimalId] = item;
                // Animals carry their key in Id rather than GlobalId.
                item.Id = FreeAnimalId;
                FreeAnimalId++;
            }
            else
            {
                AnimalsPool[globalId] = item;
                item.Id = globalId;
            }
        }


        /// <summary>
        /// Destroys every tracked world item, spawner and animal and restarts their ids at 0.
        /// Interactive objects and FreeInteractiveObjId are left as they are.
        /// </summary>
        public static void ClearWorld()
        {
            if (WorldItemsPool == null)
            {
                WorldItemsPool = new Dictionary<int, WorldItem>();
            }
            foreach (KeyValuePair<int, WorldItem> item in WorldItemsPool)
            {
                item.Value.DestroyObject();
            }
            WorldItemsPool.Clear();
            FreeId = 0;


            if (ResourceSpawnersPool == null)
            {
                ResourceSpawnersPool = new Dictionary<int, ResourceProducer>();
            }
            foreach (KeyValuePair<int, ResourceProducer> item in ResourceSpawnersPool)
            {
                item.Value.DestroyObject();
            }
            ResourceSpawnersPool.Clear();
            FreeResSpawnerId = 0;

            
            if (AnimalsPool == null)
            {
                AnimalsPool = new Dictionary<int, BasicLifeForm>();
            }
            foreach (KeyValuePair<int, BasicLifeForm> item in AnimalsPool)
            {
                item.Value.DestroyObject();
            }
            AnimalsPool.Clear();
            FreeAnimalId = 0;
        }
    }
}
