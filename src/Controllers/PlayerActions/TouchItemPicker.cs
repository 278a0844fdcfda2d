using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.PlayerActions
{
    /// <summary>
    /// Puts floating items into the player's inventory: those the hook brings back and those the
    /// player touches. A floating item of kind K gives one item named k (Wood gives "wood"); a
    /// barrel gives 2 to 4 of one random resource. An item that does not fit floats on.
    /// </summary>
    public class TouchItemPicker : MonoBehaviour
    {
        private static readonly string[] BarrelContents = { "wood", "seaweed", "tincan", "coconut", "palm_seed", "raw_potato" };

        private PlayerViewController _player;

        public void Initialize(PlayerViewController player)
        {
            _player = player;
        }

        /// <summary>
        /// An item already picked (destroyed) is skipped, so an item hooked twice counts once.
        /// </summary>
        public void PickItem(SwimmingItemController item)
        {
            if (!item.Initialized)
                return;

            var itemHolder = item.ItemType == SwimmingItemType.Barrel
                ? ItemHolderFactory.GetItem(BarrelContents[Random.Range(0, BarrelContents.Length)], Random.Range(2, 5))
                : ItemHolderFactory.GetItem(item.ItemType.ToString().ToLower());

            var amount = itemHolder.Amount;
            if (_player.Inventory.Add(itemHolder))
            {
                _player.Interface.MainHud.ShowLogText("+" + amount + " " + Localization.Get(itemHolder.Item.LocalizedName));
                item.DestroyItem();
            }
            else
            {
                item.IsLocked = false;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            var item = other.GetComponent<SwimmingItemController>();
            if (item != null && !_player.IsDead)
                PickItem(item);
        }
    }
}
