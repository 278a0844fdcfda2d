/*
 * Cooks one raw item at a time on a grill, using the timed cycle of its base class. CanStart
 * accepts raw fish, raw shark meat or raw potato. OnStartProcess takes one unit in that order of
 * preference and sets the cook time to 30, 45 or 40 seconds. When the timer ends, the bonfire and
 * raw model are hidden and the grilled model is shown; the next use gives the matching grilled
 * item and returns the grill to ReadyToStart. _currentItem links the start of each cycle to its
 * payout.
 */
using UnityEngine;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveGrill : RaftInteractiveInTimeItemController
    {
        public GameObject RawFishObject;
        public GameObject GrilledFishObject;
        public GameObject BonfireObject;

        private ItemBase _currentItem;

        protected override void OnCreateItem()
        {
            base.OnCreateItem();
            this.RawFishObject.SetActive(false);
            this.GrilledFishObject.SetActive(false);
            this.BonfireObject.SetActive(false);

            // Default duration before any item is chosen; OnStartProcess sets the duration for
            // each cycle.
            this.MaxWorkTime = 30;
        }

        protected override bool CanStart()
        {
            int hasRawFish = this.Player.Inventory.GetAmountResourceByName("raw_fish");
            int hasRawShark = this.Player.Inventory.GetAmountResourceByName("shark_raw_meat");
            int hasRawPotato = this.Player.Inventory.GetAmountResourceByName("raw_potato");

            return hasRawFish > 0 || hasRawShark > 0  || hasRawPotato > 0 ;
        }

        /// <summary>
        /// Runs after the base Use has checked CanStart and reset CurrentWorkTime, so one of the
        /// three branches normally applies. Only raw fish shows RawFishObject; shark and potato
        /// cook with just the bonfire visible.
        /// </summary>
        protected override void OnStartProcess()
        {
            base.OnStartProcess();
            this.BonfireObject.SetActive(true);
            int hasRawFish = this.Player.Inventory.GetAmountResourceByName("raw_fish");
            if (hasRawFish > 0)
            {
                this._currentItem = ItemBasePool.GetItem("raw_fish");
                this.Player.Inventory.RemoveAmountResourceByName("raw_fish", 1);
                this.Player.Interface.InventoryPanel.Refresh();
                this.Player.Interface.QuickslotsPanel.Refresh();
                this.RawFishObject.SetActive(true);
                this.MaxWorkTime = 30f;
            }
            else
            {
                int hasRawShark = this.Player.Inventory.GetAmountResourceByName("shark_raw_meat");
                if (hasRawShark > 0)
                {
                    this._currentItem = ItemBasePool.GetItem("shark_raw_meat");
                    this.Player.Inventory.RemoveAmountResourceByName("shark_raw_meat", 1);
                    this.Player.Interface.InventoryPanel.Refresh();
                    this.Player.Interface.QuickslotsPanel.Refresh();
                    this.MaxWorkTime = 45f;
                }
                else
                {
                    int hasRawPotato = this.Player.Inventory.GetAmountResourceByName("raw_potato");
                    if (hasRawPotato > 0)
                    {
                        this._currentItem = ItemBasePool.GetItem("raw_potato");
                        this.Player.Inventory.RemoveAmountResourceByName("raw_potato", 1);
                        this.Player.Interface.InventoryPanel.Refresh();
                        this.Player.Interface.QuickslotsPanel.Refresh();
                        this.MaxWorkTime = 40f;
                    }
                }
            }
        }

        /// <summary>
        /// Restores saved progress. Any amount above zero resumes as raw fish, and CurrentWorkTime
        /// is computed from the current MaxWorkTime before that is set to 30; for example, 0.5 with
        /// MaxWorkTime 30 gives 15 seconds. An amount of zero or less leaves the grill as it is.
        /// </summary>
        public override void SetProgressAmount(float amount)
        {
            if (amount > 0)
            {
                this.CurrentWorkTime = this.MaxWorkTime*amount;
                this.ItemState = InteractiveItemState.Working;
                this.BonfireObject.SetActive(true);
                this.RawFishObject.SetActive(true);
                this._currentItem = ItemBasePool.GetItem("raw_fish");
                MaxWorkTime = 30f;
            }
        }

        /// <summary>
        /// Finished returns 1 because the base update resets CurrentWorkTime to 0 on finishing.
        /// Otherwise the result is elapsed time over total time, so 15 of 30 seconds gives 0.5.
        /// </summary>
        public override float GetProgressAmount()
        {
            if (this.ItemState == InteractiveItemState.Finished)
            {
                return 1;
            }

            return this.CurrentWorkTime/this.MaxWorkTime;
        }

        protected override void OnFinishProcess()
        {
            base.OnFinishProcess();
            this.BonfireObject.SetActive(false);
            this.RawFishObject.SetActive(false);
            this.GrilledFishObject.SetActive(true);
        }

        /// <summary>
        /// Pays out according to the names of the item taken at start. The grilled model is hidden
        /// and the state returns to ReadyToStart even if no name matches.
        /// </summary>
        protected override void UseOnFinished()
        {
            base.UseOnFinished();

            if (this._currentItem.Names.Contains("shark_raw_meat"))
            {
                this.Player.Inventory.Add(ItemHolderFactory.GetItem("shark_grilled_meat", 1));
            }
           
            if (this._currentItem.Names.Contains("raw_fish"))
            {
                this.Player.Inventory.Add(ItemHolderFactory.GetItem("grilled_fish", 1));
            }

            if (this._currentItem.Names.Contains("raw_potato"))
            {
                this.Player.Inventory.Add(ItemHolderFactory.GetItem("grilled_potato", 1));
            } 
            
            this.GrilledFishObject.SetActive(false);
            this.ItemState = InteractiveItemState.ReadyToStart;
        }
    }
}
