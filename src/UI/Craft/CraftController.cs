/*
 * Runs at most one craft at a time for the player and moves its ingredients and results into and
 * out of the inventory. StartNewCraft checks space and resources through CanStartCraft, builds
 * CurrentCraft, charges the recipe and applies the workbench speed if a workbench is set. Update
 * advances CurrentCraft on each tick and delivers the items once progress reaches 1. Setting or
 * unsetting a workbench switches a running craft's speed coefficient between 3 and 1. Init must be
 * called first, because every path reads the player it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.CraftModels;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.UI.Craft
{
    public class CraftController
    {
        /// <summary>
        /// Null when nothing is being crafted; Update and CancelCraft skip their work in that case.
        /// </summary>
        public CurrentCraft CurrentCraft;
        public WorkbenchController CurrentWorkbench { get; private set; }
        private GameManager _gameManager;
        private PlayerViewController _player;

        private const float WORKBENCH_CRAFT_SPEED_COEFF = 3;
        private const float STANDARD_CRAFT_SPEED_COEFF = 1f;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            _player = _gameManager.LevelManager.Player;
        }

        public void StartNewCraft(ItemBase item, int amountItems)
        {
            // Returns silently on any state other than Ok, leaving CurrentCraft unchanged.
            var tryToStart = this.CanStartCraft(item, amountItems);
            if (tryToStart != TryToStartCraftState.Ok)
            {
                return;
            }

            // Replaces any craft that is already running; its ingredients are not returned here.
            this.CurrentCraft = new CurrentCraft();

            this.CurrentCraft.SetData(item.Names[0], amountItems);

            if (this.CurrentWorkbench != null)
                this.CurrentCraft.SpeedCoeff = WORKBENCH_CRAFT_SPEED_COEFF;

            // Must come after CurrentCraft is set, since the price is read from
            // CurrentCraft.Item.Recipe multiplied by ItemAmount.
            this.PayCraftPrice();
            this.OnCraftStarted();
        }

        /// <summary>
        /// Rebuilds a saved craft from its name, amount, start time and speed, without checking
        /// resources or charging the recipe.
        /// </summary>
        public void ResumeOldCraft(string itemName, int amount, DateTime startTime, float speedCoeff = STANDARD_CRAFT_SPEED_COEFF)
        {
            this.CurrentCraft = new CurrentCraft();
            this.CurrentCraft.SetData(itemName, amount); 
            this.CurrentCraft.SetStartTime(startTime, speedCoeff);
        }

        /// <summary>
        /// Refunds each ingredient as Value times ItemAmount, so 2 wood per item for 3 items
        /// returns 6 wood, then clears the craft. Does nothing when no craft is running.
        /// </summary>
        public void CancelCraft()
        {
            if (this.CurrentCraft != null)
            {
                foreach (var ingredient in this.CurrentCraft.Item.Recipe)
                {
                    this._player.Inventory.Add(ItemHolderFactory.GetItem(ingredient.Key,
                        ingredient.Value*this.CurrentCraft.ItemAmount));
                }

                this.CurrentCraft = null;
            }
        }

        /// <summary>
        /// Checks inventory space for the output first, then checks each ingredient against Value
        /// times amount, rounded up. A null or empty recipe needs only the space. For example, 2
        /// rope per item for 3 items needs 6 rope in the inventory.
        /// </summary>
        public virtual TryToStartCraftState CanStartCraft(ItemBase item, int amountItems)
        {
            Inventory inventory = _player.Inventory;
            Dictionary<ItemBase, int> itemsToPlace = new Dictionary<ItemBase, int>();
            itemsToPlace.Add(item, amountItems);

            if (!inventory.IsEnoughPlaceForItems(itemsToPlace))
            {
                return TryToStartCraftState.NoInventoryPlace;
            }

            if (item.Recipe != null && item.Recipe.Count > 0)
            {
                foreach (var ingredient in item.Recipe)
                {
                    int hasInInventory = this._player.Inventory.GetAmountResourceByName(ingredient.Key);
                    if (hasInInventory < (int)Mathf.Ceil(ingredient.Value*amountItems))
                    {
                        return TryToStartCraftState.NotEnoughResources;
                    }
                }
            } 
            
            return TryToStartCraftState.Ok;
        }

        void OnCraftStarted()
        {
        }

        void OnCraftFinished()
        {
            // Items that do not fit into a full inventory are dropped in front of the player.
            int itemsLeft = _player.Inventory.AddItemsPack(this.CurrentCraft.Item, this.CurrentCraft.ItemAmount);
            if (itemsLeft > 0)
            {
                _player.CreateWorldObject(ItemHolderFactory.GetItem(this.CurrentCraft.Item.Names[0], itemsLeft));
            }
            // Achievements depend on item names: each plank crafted adds to the Workman count, and
            // a Well unlocks Watermage.
            if (this.CurrentCraft.Item.Names.Contains("Wood Plank"))
            {
                this._gameManager.DataManager.SocialManager.AchievementsController.Increment(AchievementType.Workman, this.CurrentCraft.ItemAmount);
            }
            else if (this.CurrentCraft.Item.Names.Contains("Well"))
            {
                this._gameManager.DataManager.SocialManager.AchievementsController.Unlock(AchievementType.Watermage);
            }

            _player.Inventory.NeedsRefresh = true;
            _player.Interface.QuickslotsPanel.Refresh();

            this.CurrentCraft = null;
        }

        void PayCraftPrice()
        {
            foreach (var ingredient in this.CurrentCraft.Item.Recipe)
            {
                this._player.Inventory.RemoveAmountResource(ItemBasePool.GetItem(ingredient.Key),
                    ingredient.Value*this.CurrentCraft.ItemAmount);
            }

            _player.Inventory.NeedsRefresh = true;
            _player.Interface.QuickslotsPanel.Refresh();
        }

        public void Update(float deltaTime)
        {
            if (this.CurrentCraft != null)
            {
                this.CurrentCraft.Update(deltaTime);

                // Checked right after advancing, so the finishing tick delivers the items and
                // clears CurrentCraft.
                if (CurrentCraft.GetTotalProgress() >= 1f)
                {
                    OnCraftFinished();
                }
            }
        }

        /// <summary>
        /// The first workbench set wins; further calls are ignored until UnsetWorkbench clears it.
        /// </summary>
        public void SetWorkbench(WorkbenchController workbenchController)
        {
            if (CurrentWorkbench == null)
            {
                this.CurrentWorkbench = workbenchController;
                this._player.Interface.MainHud.EnableWorkbenchMarker(true);
                if (CurrentCraft != null)
                {
                    this.CurrentCraft.SpeedCoeff = WORKBENCH_CRAFT_SPEED_COEFF;
                }
            }
        }

        /// <summary>
        /// Only the workbench currently set can clear itself, so leaving any other workbench
        /// changes nothing.
        /// </summary>
        public void UnsetWorkbench(WorkbenchController workbenchController)
        {
            if (CurrentWorkbench == workbenchController)
            {
                this.CurrentWorkbench = null;
                this._player.Interface.MainHud.EnableWorkbenchMarker(false);
                if (CurrentCraft != null)
                {
                    this.CurrentCraft.SpeedCoeff = STANDARD_CRAFT_SPEED_COEFF;
                }
            }
        }
    }
}
