using System.Collections.Generic;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// Keeps the objects the player has placed on the ground (boxes, devices...). An interactive
    /// one gets a global id in WorldObjectsPool, so it can be removed by id later.
    /// </summary>
    public class GroundPlacedItemsController
    {
        public List<GameObject> PlacedObjects { get; private set; }

        public GroundPlacedItemsController()
        {
            PlacedObjects = new List<GameObject>();
        }

        public void ItemPlaced(ItemGroundPlaced item, GameObject placedObject)
        {
            PlacedObjects.Add(placedObject);

            var interactive = placedObject.GetComponent<IBaseInteractive>();
            if (interactive != null)
            {
                WorldObjectsPool.AddGroundPlacedItem(interactive);
            }
        }
    }
}
