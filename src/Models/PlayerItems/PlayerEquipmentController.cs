/*
 * Keeps one item controller per kind of held item and sends quick-slot clicks and input actions to
 * whichever one is current. All item controllers are components on a child object. Initialize must
 * run first: it caches the player, builds and wires every controller to its hand rig, and starts
 * with the empty controller. A click goes through UseItem, which either uses up a consumable in
 * place or picks a controller from the item's type and names and calls ItemWasSelected on it. Each
 * switch disables the outgoing controller and records it with its item, so BackToPreviousItem can
 * restore them. Update forwards frame time to the current controller.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.SpecialItems;
using Assets.Scripts.Models.PlayerItems.ItemControllers;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems
{
    public class PlayerEquipmentController : MonoBehaviour
    {
        /// <summary>
        /// Initialize sets this to None, and the private setter means nothing outside this class
        /// can change it.
        /// </summary>
        public SelectedItemState State { get; private set; }

        /// <summary>
        /// Each hand rig is passed to its matching item controller. NoHands is shared by the empty
        /// controller and the ground-placed controller.
        /// </summary>
        public BaseHandsController NoHands;
        public BaseHandsController RaftHookHands;
        public BaseHandsController RaftHatchetHands;
        public BaseHandsController RaftFishingRodHands;
        public BaseHandsController RaftBuildingHammerHands;
        public BaseHandsController RaftGlassHands;

        /// <summary>
        /// Child object that carries every item controller component. It sits at the parent's
        /// origin with unit scale, so it follows this object.
        /// </summary>
        private GameObject _itemControllersCarrier;

        private BaseItemController _emptyItemController;
        private BaseItemController _hookItemController;
        private BaseItemController _fishingRodItemController;
        private BaseItemController _hatchetItemController;
        private BaseItemController _groundplacedItemController;
        private BaseItemController _constructionItemController;
        private BaseItemController _glassItemController;

        /// <summary>
        /// The current controller receives all forwarded input. The previous controller and its
        /// item are overwritten on every switch, so only the latest outgoing pair can be restored.
        /// </summary>
        private BaseItemController _currentItemController;
        private BaseItemController _previousItemController;

        private ItemHolder _prevSelectedItem;

        private GameManager _gameManager;
        private PlayerViewController _player;

        public Action<ItemFirearm, int, int, ItemAmmo> OnAmmoChange;

        public void Initialize(GameManager gameManager)
        {
            _gameManager = gameManager;
            // The level's player must exist before this runs, because the quick-slot, consumable
            // and underwater paths all dereference _player.
            _player = _gameManager.LevelManager.Player;

            State = SelectedItemState.None;

            InitializeItemControllers();

            // _currentItemController is still null here, so this first switch records no previous
            // controller.
            SetCurrentItemController(_emptyItemController);
        }

        private void InitializeItemControllers()
        {
            _itemControllersCarrier = new GameObject("ItemControllers");
            _itemControllersCarrier.transform.parent = transform;
            _itemControllersCarrier.transform.localPosition = Vector3.zero;
            _itemControllersCarrier.transform.localScale = Vector3.one;

            // The hands are initialized before any controller receives them in the steps below.
            NoHands.Initialize();
            RaftHookHands.Initialize();
            RaftHatchetHands.Initialize();
            RaftFishingRodHands.Initialize();
            RaftBuildingHammerHands.Initialize();

            _emptyItemController = _itemControllersCarrier.AddComponent<EmptyItemController>();
            _emptyItemController.Initialize(_gameManager, NoHands);

            _hookItemController = _itemControllersCarrier.AddComponent<RaftHookController>();
            _hookItemController.Initialize(_gameManager, RaftHookHands);

            _hatchetItemController = _itemControllersCarrier.AddComponent<RaftHatchetController>();
            _hatchetItemController.Initialize(_gameManager, RaftHatchetHands);

            _groundplacedItemController = _itemControllersCarrier.AddComponent<GroundplacedItemController>();
            _groundplacedItemController.Initialize(_gameManager, NoHands);

            _constructionItemController = _itemControllersCarrier.AddComponent<ConstructionItemController>();
            _constructionItemController.Initialize(_gameManager, RaftBuildingHammerHands);

            _fishingRodItemController = _itemControllersCarrier.AddComponent<RaftFishingRodController>();
            _fishingRodItemController.Initialize(_gameManager, RaftFishingRodHands);

            _glassItemController = _itemControllersCarrier.AddComponent<RaftGlassItemController>();
            _glassItemController.Initialize(_gameManager, RaftGlassHands);
        }

        /// <summary>
        /// Returns true only when the player is underwater and the item is flagged usable
        /// underwater. On land it returns false for every item.
        /// </summary>
        public bool CanSelectItem(ItemHolder itemHolder)
        {
            if (_player.IsUnderWater && itemHolder.Item.IsUsedUnderwater)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Underwater, an item not usable underwater, or an empty slot, clears the hands. On land a
        /// null holder clears them too.
        /// </summary>
        public void OnQuickSlotClicked(ItemHolder itemHolder)
        {
            // Underwater, a non-null item reaches UseItem only if it is usable underwater.
            if (_player.IsUnderWater)
            {
                // Can't select non underwater items underwater
                if (itemHolder != null && itemHolder.Item != null)
                {
                    if (!itemHolder.Item.IsUsedUnderwater)
                    {
                        SetCurrentItemController(_emptyItemController);
                        return;
                    }
                }
                else
                {
                    SetCurrentItemController(_emptyItemController);
                    return;
                }
            }
            
            if (itemHolder != null)
            {
                UseItem(itemHolder);
            }
            else
            {
                SetCurrentItemController(_emptyItemController);
            }
        }

        /// <summary>
        /// Uses one unit of a consumable: the stats manager applies its effects, Amount drops by
        /// one, and every LeaveAfterUse entry adds a new holder of that item and count to the
        /// inventory. Water tins are excluded because UseItem sends them to the glass controller
        /// instead.
        /// </summary>
        private bool UseConsumableItem(ItemHolder itemHolder)
        {
            if (itemHolder.Item.IsConsumable && itemHolder.Amount > 0 && !itemHolder.Item.Names.Contains("tincan_water"))
            {
                ItemConsumable itemConsumable = itemHolder.Item as ItemConsumable;
                _player.PlayerStatsManager.ItemUsed(itemConsumable);
                itemHolder.Amount--;

                if (itemConsumable.LeaveAfterUse != null)
                {
					foreach (KeyValuePair<string, int> pair in itemConsumable.LeaveAfterUse)
					{
						_player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem(pair.Key, pair.Value));
					}
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as UseConsumableItem but without the water-tin exclusion, so this path can consume
        /// a water tin directly.
        /// </summary>
        public bool ForcedUseConsumable(ItemHolder itemHolder)
        {
            if (itemHolder.Item.IsConsumable && itemHolder.Amount > 0)
            {
                ItemConsumable itemConsumable = itemHolder.Item as ItemConsumable;
                _player.PlayerStatsManager.ItemUsed(itemConsumable);
                itemHolder.Amount--;

                if (itemConsumable.LeaveAfterUse != null)
                {
					foreach (KeyValuePair<string, int> pair in itemConsumable.LeaveAfterUse)
					{
						_player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem(pair.Key, pair.Value));
					}
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when a handy item with an in-hand prefab, or a ground-placed item, is
        /// taken up. It returns false after a consumable is used, on the glass path, and when
        /// nothing matches. OnQuickSlotClicked ignores the result.
        /// </summary>
        private bool UseItem(ItemHolder itemHolder)
        {
            // A consumed item leaves the hands unchanged. A holder with Amount 0 falls through to
            // the selection logic below.
            if (itemHolder.Item.IsConsumable && !itemHolder.Item.Names.Contains("tincan_water"))
            {
                if (UseConsumableItem(itemHolder))
                {
                    return false;
                }
            }

            // This is a reference comparison, so clicking the holder that is already selected does
            // nothing.
            if (itemHolder != _currentItemController.SelectedItem)
            {
                if (itemHolder.Item is ItemHandy)
                {
                    ItemHandy itemHandy = itemHolder.Item as ItemHandy;
                    if (!string.IsNullOrEmpty(itemHandy.InHandPrefab))
                    {
                        if (itemHandy is RaftBaseHandItem)
                        {
                            // The four checks are independent. If an item's names match several of
                            // them, each matching controller is selected in turn, and the last
                            // match (hook) ends up current.
                            if (itemHandy.Names.Contains("building_hammer"))
                            {
                                SetCurrentItemController(_constructionItemController);
                                _currentItemController.ItemWasSelected(itemHolder);
                            }
                            if (itemHandy.Names.Contains("fishing_rod"))
                            {
                                SetCurrentItemController(_fishingRodItemController);
                                _currentItemController.ItemWasSelected(itemHolder);
                            }
                            if (itemHandy.Names.Contains("hatchet"))
                            {
                                SetCurrentItemController(_hatchetItemController);
                                _currentItemController.ItemWasSelected(itemHolder);
                            }
                            if (itemHandy.Names.Contains("hook"))
                            {
                                SetCurrentItemController(_hookItemController);
                                _currentItemController.ItemWasSelected(itemHolder);
                            }
                        }

                        // This returns true even when no name matched or the item is not a
                        // RaftBaseHandItem; in those cases the current controller stays as it was.
                        return true;
                    }
                }
                else if (itemHolder.Item.Names.Contains("tincan_water") || itemHolder.Item.Names.Contains("tincan") || itemHolder.Item.Names.Contains("tincan_raw_water"))
                {
                    SetCurrentItemController(_glassItemController);
                    _currentItemController.ItemWasSelected(itemHolder);
                }
                else if (itemHolder.Item is ItemGroundPlaced)
                {
                    SetCurrentItemController(_groundplacedItemController);
                    _currentItemController.ItemWasSelected(itemHolder);
                    return true;
                }
            }

            return false;
        }

        public void UpdateItem() 
        {
            // Keeps the hands in step with the quick-slot panel: if the panel has no active item
            // but a controller still holds one, the hands are emptied.
            if (!_player.Interface.QuickslotsPanel.HasActiveItem() && _currentItemController.SelectedItem != null)
            {
                SetEmptyHands();
            }
        }
        
        /// <summary>
        /// This and the forwarders below need Initialize to have set a current controller.
        /// </summary>
        public void AttackClicked()
        {
            _currentItemController.AttackClicked();
        }

        public void ReloadClicked()
        {
            _currentItemController.ReloadClicked();
        }

        public void PlusClicked()
        {
            _currentItemController.PlusClicked();
        }

        public void MinusClicked()
        {
            _currentItemController.MinusClicked();
        }

        public void RotateClicked()
        {
            _currentItemController.RotateClicked();
        }

        public void ReloadFinished()
        {
            _currentItemController.ReloadFinished();
        }

        public BaseItemController GetCurrentItemController() 
        {
            return _currentItemController;
        }

        /// <summary>
        /// Switching to the controller that is already current still disables it and records it as
        /// previous. Only the empty controller is told its (null) selection here; for every other
        /// controller, the caller calls ItemWasSelected after the switch.
        /// </summary>
        private void SetCurrentItemController(BaseItemController itemController) 
        {
            if (_currentItemController != null)
            {
                _prevSelectedItem = _currentItemController.SelectedItem;
                _previousItemController = _currentItemController;
                _currentItemController.DisableController();
            }
            _currentItemController = itemController;

            if (_currentItemController == _emptyItemController)
            {
                _emptyItemController.ItemWasSelected(null);
            }
        }

        public void UnderwaterOn() 
        {
            // Called when the player goes underwater: drops an item that can't be used there.
            if (_currentItemController.SelectedItem != null && !_currentItemController.SelectedItem.Item.IsUsedUnderwater)
            {
                SetEmptyHands();
            }
        }

        public void SetEmptyHands()
        {
            SetCurrentItemController(_emptyItemController);
        }

        public void DisableCurrentController() 
        {
            _currentItemController.DisableController();
        }

        /// <summary>
        /// The item is read before the switch because SetCurrentItemController overwrites
        /// _prevSelectedItem with the outgoing item. This needs at least one switch after
        /// Initialize to have set _previousItemController. Calling it twice in a row swaps back and
        /// forth between two selections.
        /// </summary>
        public void BackToPreviousItem() 
        {
            ItemHolder prevSelectedItem = _prevSelectedItem;
            SetCurrentItemController(_previousItemController);
            _currentItemController.ItemWasSelected(prevSelectedItem);
        }

        private void Update() 
        {
            // The null check covers frames that run before Initialize.
            if (_currentItemController != null)
            {
                _currentItemController.ManualUpdate(Time.deltaTime);
            }
        }
    }
}
