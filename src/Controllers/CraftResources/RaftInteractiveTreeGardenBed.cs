/*
 * Grows a palm from one palm seed over 600 seconds, then yields resources when it is hit rather
 * than used. Starting or restoring growth fills _itemsInside with 3 coconut, 10 wood and 6
 * seaweed, and while the palm grows its model scales with progress. Once Finished, each OnHit
 * hands out coconuts first, then wood, then seaweed; a hit after all are spent resets the bed.
 * UseOnFinished adds nothing, so using a grown palm does nothing.
 */
using System.Collections.Generic;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveTreeGardenBed : RaftInteractiveInTimeItemController
    {
        public GameObject PalmObject;

        private Vector3 _initPlantScale;

        private ItemBase _currentItem;

        /// <summary>
        /// Remaining harvest per resource; filled only when growth starts or is restored.
        /// </summary>
        private Dictionary<string, int> _itemsInside = new Dictionary<string, int>();

        protected override void OnCreateItem()
        {
            base.OnCreateItem();

            this.PalmObject.SetActive(false);
            this._initPlantScale = this.PalmObject.transform.localScale;
            // Overridden to 600 seconds when growth starts or is restored.
            this.MaxWorkTime = 30;
        }

        /// <summary>
        /// Returns the bed to a hidden, ReadyToStart state with full counts ready for the next
        /// palm.
        /// </summary>
        void ResetToStart()
        {
            _itemsInside["coconut"] = 3;
            _itemsInside["wood"] = 10;
            _itemsInside["seaweed"] = 6;
            this.PalmObject.SetActive(false);
            this.ItemState = InteractiveItemState.ReadyToStart;
        }

        public override void SetProgressAmount(float amount)
        {
            if (amount > 0)
            {
                // Re-runs the creation setup, which hides the palm and re-records its scale,
                // before the palm is shown again below.
                this.OnCreateItem();
                _itemsInside["coconut"] = 3;
                _itemsInside["wood"] = 10;
                _itemsInside["seaweed"] = 6;

                this._currentItem = ItemBasePool.GetItem("palm_seed");
                this.MaxWorkTime = 600f;
                this.CurrentWorkTime = amount * this.MaxWorkTime;
                this.ItemState = InteractiveItemState.Working;
                this.PalmObject.SetActive(true);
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

        protected override bool CanStart()
        {
            int hasPalmSeed = this.Player.Inventory.GetAmountResourceByName("palm_seed");

            return hasPalmSeed > 0;
        }

        protected override void OnStartProcess()
        {
            base.OnStartProcess();

            this.PalmObject.SetActive(true);

            int hasPalmSeed = this.Player.Inventory.GetAmountResourceByName("palm_seed");
            if (hasPalmSeed > 0)
            {
                this.Player.Inventory.RemoveAmountResourceByName("palm_seed", 1);

                this._currentItem = ItemBasePool.GetItem("palm_seed");
                this.MaxWorkTime = 600f;

                _itemsInside["coconut"] = 3;
                _itemsInside["wood"] = 10;
                _itemsInside["seaweed"] = 6;
            }
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (this.ItemState == InteractiveItemState.Working)
            {
                this.PalmObject.transform.localScale = this._initPlantScale * (this.ProgressAmount + 0.1f);
            }
        }

        /// <summary>
        /// Each hit gives one batch. There are 3 coconut hits, then 4 wood hits while the count
        /// goes 10, 7, 4, 1 and ends at -2, then 3 seaweed hits while it goes 6, 4, 2 and ends at
        /// 0. The next hit calls ResetToStart. Hits outside Finished do nothing.
        /// </summary>
        public override void OnHit(PlayerViewController player)
        {
            base.OnHit(player);

            if (this.ItemState == InteractiveItemState.Finished)
            {
                if (_itemsInside["coconut"] > 0)
                {
                    _itemsInside["coconut"] -= 1;
                    player.Inventory.Add(ItemHolderFactory.GetItem("coconut", 1));
                }
                else if (_itemsInside["wood"] > 0)
                {
                    _itemsInside["wood"] -= 3;
                    player.Inventory.Add(ItemHolderFactory.GetItem("wood", 3));
                }
                else if (_itemsInside["seaweed"] > 0)
                {
                    _itemsInside["seaweed"] -= 2;
                    player.Inventory.Add(ItemHolderFactory.GetItem("seaweed", 3));
                }
                else
                {
                    this.ResetToStart();
                }
            }
        }

        protected override void OnFinishProcess()
        {
            base.OnFinishProcess();
        }

        /// <summary>
        /// Does not change state; the grown palm leaves Finished only through ResetToStart from
        /// OnHit.
        /// </summary>
        protected override void UseOnFinished()
        {
            base.UseOnFinished();
        } 
        
        
    }

}
