using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// Owns the world items that belong to the level itself (already in the scene when it loads).
    /// Items created at run time are kept by WorldObjectsPool instead.
    /// </summary>
    public class SpawnPoolController
    {
        private readonly List<WorldItem> _items = new List<WorldItem>();

        public void Init()
        {
            _items.AddRange(Object.FindObjectsOfType<WorldItem>());
        }

        /// <summary>
        /// Destroys the item and returns true when it is one of the pool's; otherwise leaves it.
        /// </summary>
        public bool RemoveWorldItem(WorldItem item)
        {
            if (!_items.Remove(item))
            {
                return false;
            }

            item.DestroyObject();
            return true;
        }
    }
}
