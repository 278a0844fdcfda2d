/*
 * Grows a potato plant through the timed cycle. Starting takes one raw potato, growth lasts 120
 * seconds with the plant model scaled by progress, and using the finished bed gives three raw
 * potatoes and makes the bed ready again. SetProgressAmount restores a saved growth stage.
 */
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveSmallGardenBed : RaftInteractiveInTimeItemController
    {
        public GameObject PlantObject;

        private Vector3 _initPlantScale;

        private ItemBase _currentItem;

        protected override void OnCreateItem()
        {
            base.OnCreateItem();

            this.PlantObject.SetActive(false);
            // Scale recorded while the plant is still hidden, used as the base for growth scaling.
            this._initPlantScale = this.PlantObject.transform.localScale;
            this.MaxWorkTime = 120;
        }

        protected override bool CanStart()
        {
            int hasRawPotato = this.Player.Inventory.GetAmountResourceByName("raw_potato");

            return hasRawPotato > 0;
        }

        /// <summary>
        /// Any amount above zero resumes a potato at that fraction of 120 seconds; for example,
        /// 0.25 gives 30 seconds already grown.
        /// </summary>
        public override void SetProgressAmount(float amount)
        {
            if (amount > 0)
            {
                this.ItemState = InteractiveItemState.Working;
                this._currentItem = ItemBasePool.GetItem("raw_potato");
                this.MaxWorkTime = 120f;
                this.CurrentWorkTime = amount*this.MaxWorkTime;
                this.PlantObject.SetActive(true);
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

        protected override void OnStartProcess()
        {
            base.OnStartProcess();

            this.PlantObject.SetActive(true);
            int hasRawPotato = this.Player.Inventory.GetAmountResourceByName("raw_potato");
            if (hasRawPotato > 0)
            {
                this.Player.Inventory.RemoveAmountResourceByName("raw_potato", 1);

                this._currentItem = ItemBasePool.GetItem("raw_potato");
                this.MaxWorkTime = 120f;
            }
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (this.ItemState == InteractiveItemState.Working)
            {
                // Scale runs from 0.1 to about 1.1 times the recorded scale as ProgressAmount goes
                // from 0 to 1; at half growth it is 0.6 times.
                this.PlantObject.transform.localScale = this._initPlantScale*(this.ProgressAmount + 0.1f);
            }
        }

        protected override void OnFinishProcess()
        {
            base.OnFinishProcess();

           
        }

        /// <summary>
        /// Nothing changes unless the item taken at start was raw potato. In that case the bed is
        /// emptied and returns to ReadyToStart.
        /// </summary>
        protected override void UseOnFinished()
        {
            base.UseOnFinished();

            if (this._currentItem.Names.Contains("raw_potato"))
            {
                this.Player.Inventory.Add(ItemHolderFactory.GetItem("raw_potato", 3));

                this.PlantObject.SetActive(false);
                this.ItemState = InteractiveItemState.ReadyToStart;
            }
        } 
        
        
    }

}
