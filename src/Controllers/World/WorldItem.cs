using Assets.Scripts.Controllers.World.Base;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// An item lying in the world, holding the stack given to Init. Each frame it reports its
    /// squared distance to the player, so the player knows the nearest item to pick up.
    /// </summary>
    public class WorldItem : MonoBehaviour
    {
        public string ItemType;

        public ItemHolder ItemHolder { get; private set; }
        public int GlobalId { get; set; }
        public float SqrDistToPlayer { get; private set; }

        private GameManager _gameManager;

        public void Init(GameManager gameManager, ItemHolder itemHolder)
        {
            _gameManager = gameManager;
            ItemHolder = itemHolder;
            ItemType = itemHolder.Item.Names[0];
        }

        private void Update()
        {
            if (ItemHolder == null)
                return;

            var player = _gameManager.LevelManager.Player;
            if (player == null || !player.Initialized)
                return;

            SqrDistToPlayer = (player.CachedTransform.position - transform.position).sqrMagnitude;
            player.UpdateNearWorldItem(SqrDistToPlayer, this);
        }

        /// <summary>
        /// The holder is cleared first, so a player still pointing at this item lets it go.
        /// </summary>
        public void DestroyObject()
        {
            ItemHolder = null;
            Destroy(gameObject);
        }
    }
}
