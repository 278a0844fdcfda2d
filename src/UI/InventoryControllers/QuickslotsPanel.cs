/*
 * Keeps a row of five quick slots bound to the player's inventory and turns slot clicks into item
 * use and selection. SetInventory rebuilds the slot objects, binding each one to its quick-slot
 * index, and defers the grid reposition to the next Update. Update also redraws the slots whenever
 * the inventory raises NeedsRefreshQuickSlots, so SetInventory has to run before the first Update.
 * While selection is locked, as InventoryPanel does when it shows, OnSlotClicked ignores clicks.
 */
namespace Assets.Scripts.UI.InventoryControllers
{
	using System.Collections.Generic;
	using Assets.Scripts.Controllers;
	using UnityEngine;

	// Quickslots panel.
	// Continuosly shows [5] quick slots of player inventory.
	public class QuickslotsPanel : UIView
	{
		/// <summary>
		/// Get list of quick items.
		/// </summary>
		/// <value>The quick slots.</value>
		public List<QuickSlotController> QuickSlots { get; set; }

		/// <summary>
		/// Gets current selected quickslot - item which should be used.
		/// </summary>
		/// <value>The active slot.</value>
		public QuickSlotController ActiveSlot { get; set; }

		/// <summary>
		/// List of quickslots items.
		/// </summary>
		public UIGrid QuickSlotsGrid;

		
		private Inventory _inventory;
		
		private const int QUICKSLOTS_AMOUNT = 5;
		
		private bool _needUpdate;
		
		private bool _lockSelection;

		public override void Init(GameManager gameManager)
		{
			base.Init(gameManager);

			CenterSideSingle = false;
			LeftSideSingle = false;
			Hideable = false;
		}

		public void SetInventory(Inventory inventory)
		{
			_inventory = inventory;

			// Reset previous slot objects.
			if (QuickSlots == null)
			{
				QuickSlots = new List<QuickSlotController>();
			}
			else
			{
				foreach (var slot in QuickSlots)
				{
					if (slot != null && slot.gameObject != null)
					{
						Destroy(slot.gameObject);
					}
				}
			}

			// This runs in both branches. Old slot objects are destroyed first, so the list holds
			// only the freshly created slots.
			QuickSlots.Clear();

			for (int i = 0; i < QUICKSLOTS_AMOUNT; i++)
			{
				var slot = GameResourcesManager.AddChildFromReference(QuickSlotsGrid.gameObject, "QuickSlot");

				var slotController = slot.GetComponent<QuickSlotController>();
				QuickSlots.Add(slotController);
				slotController.Init(GameManager, _inventory, i);
				slotController.UpdateView();
			}

			// The grid is repositioned in the next Update call, not here.
			_needUpdate = true;
		}

		public bool HasActiveItem()
		{
			return ActiveSlot != null && ActiveSlot.ItemHolder != null;
		}

		public void SetLockSelection(bool locked)
		{
			_lockSelection = locked;
		}

		public void Refresh()
		{
			for (int i = 0; i < QuickSlots.Count; i++)
			{
				QuickSlots[i].UpdateView();
			}
		}

		public void OnSlotClicked(GameObject go)
		{
			// Ignore click during active window.
			if (_lockSelection)
			{
				return;
			}

			QuickSlotController quickSlotCtrl = go.GetComponent<QuickSlotController>();
			// Clicking an empty slot still selects it and passes null to UseItem.
			if (quickSlotCtrl.ItemHolder == null)
			{
				SelectSlot(quickSlotCtrl);
				GameManager.LevelManager.Player.UseItem(null);
			}
			else
			{
				// Only selectable items make their slot the active one. Other items are used
				// directly, and the current selection stays as it is.
				if (quickSlotCtrl.ItemHolder.Item.IsSelectable)
				{
					SelectSlot(quickSlotCtrl);
					GameManager.LevelManager.Player.UseItem(quickSlotCtrl.ItemHolder);
				}
				else
				{
					GameManager.LevelManager.Player.UseItem(quickSlotCtrl.ItemHolder);
				}

				// A use that drops the amount to 0 empties the slot.
				if (quickSlotCtrl.ItemHolder.Amount == 0)
				{
					quickSlotCtrl.ItemHolder = null;
				}
			}

			quickSlotCtrl.UpdateView();
		}

		public void SelectSlot(QuickSlotController selectedSlot = null)
		{
			ActiveSlot = selectedSlot;
				
			for (int i = 0; i < QuickSlots.Count; i++)
			{
				// At most one slot ends up Selected, and none when null is passed.
				QuickSlots[i].Selected = QuickSlots[i] == selectedSlot;
				QuickSlots[i].UpdateView();
			}
		}

		private void Update()
		{
			if (_needUpdate)
			{
				QuickSlotsGrid.Reposition();
				_needUpdate = false;
			}

			// Process quickslots view update.
			if (_inventory.NeedsRefreshQuickSlots)
			{
				Refresh();
				_inventory.NeedsRefreshQuickSlots = false;
			}
		}
	}
}
