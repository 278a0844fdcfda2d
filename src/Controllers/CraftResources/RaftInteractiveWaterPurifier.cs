/*
 * Boils one can of raw water at a time through the timed cycle. Starting takes a
 * "tincan_raw_water" from the player, lights the bonfire and shows the can for 30 seconds; using
 * the finished purifier gives a "tincan_water" and makes it ready again. If the last raw can is
 * used while it is the item in hand, the player is switched to empty hands.
 */
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.PlayerItems;
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveWaterPurifier : RaftInteractiveInTimeItemController
    {
        public GameObject TinCanObject;
        public GameObject BonfireObject;

        private ItemBase _currentItem;

        protected override void OnCreateItem()
        {
            base.OnCreateItem();
            this.TinCanObject.SetActive(false);
            this.BonfireObject.SetActive(false);

            this.MaxWorkTime = 30;
        }

        protected override bool CanStart()
        {
            int hasTinCan = this.Player.Inventory.GetAmountResourceByName("tincan_raw_water");

            return hasTinCan > 0;
        }

        protected override void OnStartProcess()
        {
            base.OnStartProcess();
            this.BonfireObject.SetActive(true);
            this.TinCanObject.SetActive(true);

            int hasTinCan = this.Player.Inventory.GetAmountResourceByName("tincan_raw_water");
            if (hasTinCan > 0)
            {
                this._currentItem = ItemBasePool.GetItem("tincan_raw_water");
                this.Player.Inventory.RemoveAmountResourceByName("tincan_raw_water", 1);
                // The count after removal decides whether the equipped can is now gone.
                int hasTinCanNow = this.Player.Inventory.GetAmountResourceByName("tincan_raw_water");
                this.Player.Interface.InventoryPanel.Refresh();
                this.Player.Interface.QuickslotsPanel.Refresh();
                BaseItemController currentItemController = Player.PlayerEquipmentController.GetCurrentItemController();
                // The null checks leave the hands as they are when nothing is equipped; every
                // condition must hold before the hands are emptied.
                if (hasTinCanNow == 0 && currentItemController != null && currentItemController.SelectedItem != null && currentItemController.SelectedItem.Item.Names.Contains("tincan_raw_water"))
                {
                    Player.PlayerEquipmentController.SetEmptyHands();
                }
                MaxWorkTime = 30f;
            }
        }

        /// <summary>
        /// Restores saved progress as a raw-water can. The timer uses the current MaxWorkTime, 30
        /// unless changed, so an amount of 0.5 means 15 seconds elapsed.
        /// </summary>
        public override void SetProgressAmount(float amount)
        {
            if (amount > 0)
            {
                this.CurrentWorkTime = this.MaxWorkTime*amount;
                this.ItemState = InteractiveItemState.Working;
                this.BonfireObject.SetActive(true);
                this.TinCanObject.SetActive(true);
                this._currentItem = ItemBasePool.GetItem("tincan_raw_water");
            }
        }

        public override float GetProgressAmount()
        {
            if (this.ItemState == InteractiveItemState.Finished)
            {
                return 1;
            }

            return this.CurrentWorkTime/this.MaxWorkTime;
        }

        /// <summary>
        /// Only the fire goes out; the can stays visible until it is collected.
        /// </summary>
        protected override void OnFinishProcess()
        {
            base.OnFinishProcess();
            this.BonfireObject.SetActive(false);
        }

        protected override void UseOnFinished()
        {
            base.UseOnFinished();

            if (this._currentItem.Names.Contains("tincan_raw_water"))
            {
                this.Player.Inventory.Add(ItemHolderFactory.GetItem("tincan_water", 1));

                TinCanObject.SetActive(false);
            }

            // Sits outside the if, so the purifier becomes ready even when the stored item does
            // not match.
            this.ItemState = InteractiveItemState.ReadyToStart;
        }
    }
}
