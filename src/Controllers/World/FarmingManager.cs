using System.Collections.Generic;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// Keeps the farming objects (garden beds) the player has placed.
    /// </summary>
    public class FarmingManager
    {
        public List<GameObject> PlacedObjects { get; private set; }

        public FarmingManager()
        {
            PlacedObjects = new List<GameObject>();
        }

        public void ItemPlaced(ItemGroundPlaced item, GameObject placedObject)
        {
            PlacedObjects.Add(placedObject);
        }
    }
}
