namespace Assets.Scripts.UI.InventoryControllers
{
	using System.Collections.Generic;
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Models;
	using Assets.Scripts.Models.Items;
	using Assets.Scripts.UI.Craft;
	using Assets.Scripts.UI.Farming;
	using Assets.Scripts.UI.HUD;
	using UnityEngine;

	// Inventory panel.
	// Handles grid of slots: initial creation and update.
	public class InventoryPanel : UIView
	{
		/// <summary>
		/// One converter panel per converter kind; filled from the inspector.
		/// </summary>
		public List<ItemConvertPanel> ConvertPanels = new List<ItemConvertPanel>();

		// The Craft panel.
		public CraftPanel CraftPanel;

		// The Inventory box panel.
		public InventoryBoxPanel InventoryBoxPanel;

		// Garden bed panel.
		public GardenBedPanel GardenBedPanel;

		// Info widget about currently selected item.
		public UiSelectedSlotItemInfoWidget SelectedItemInfoWidget;

		// Prefab of item which appears when player clicks on slot.
		public GameObject MoveToInvPanelPrefab;

		// Prefab of inventory slot.
		public GameObject SlotItemPrefab;

		// Total amount of slots in inventory.
		public int SlotsCount;

		// List of slots in grid.
		public List<InventorySlotController> Slots;

		// The Slots table.
		public UIGrid SlotsGrid;

		// The DropPlace control. Used to drop items on ground and use them.
		public DropPlaceController DropPlace;

		// Hat item slot.
		public EquipmentSlotController HatSlot;

		// Vest item slot.
		public EquipmentSlotController VestSlot;

		// Pants item slot.
		public EquipmentSlotController PantsSlot;

		// Boots item slot.
		public EquipmentSlotController BootsSlot;

		// Displayed inventory.
		private InventoryBase _inventory;

		// Main player controller.
		private PlayerViewController _player;

		public override void Init(GameManager gameManager)
		{
			// The base view must be initialised first, since GameManager is read from it by the
			// slots later.
			base.Init(gameManager);
			_player = gameManager.LevelManager.Player;

			SelectedItemInfoWidget.Initialize(gameManager);

			Hideable = true;
			CenterSideSingle = true;

			// Slots are only created here; they stay unbound until SetInventory gives them an
			// inventory.
			InitSlots();

			// Only the main player panel has a drop place, so equipment, craft, box and garden
			// panels are set up only there.
			if (DropPlace != null)
			{
				DropPlace.Init(gameManager);

				// Equipment slots pass -1 as slot id because they are addressed by wear point, not
				// by grid index.
				HatSlot.Init(gameManager, _player.Inventory, -1);
				HatSlot.WearPoint = WearPoint.Head;
				HatSlot.UpdateView();

				VestSlot.Init(gameManager, _player.Inventory, -1);
				VestSlot.WearPoint = WearPoint.Body;
				VestSlot.UpdateView();

				PantsSlot.Init(gameManager, _player.Inventory, -1);
				PantsSlot.WearPoint = WearPoint.Legs;
				PantsSlot.UpdateView();

				BootsSlot.Init(gameManager, _player.Inventory, -1);
				BootsSlot.WearPoint = WearPoint.Feet;
				BootsSlot.UpdateView();

				CraftPanel.Init(gameManager);

				InventoryBoxPanel.Init(gameManager);
				GardenBedPanel.Init(gameManager);
			}
		}

		/// <summary>
		/// Creates SlotsCount empty slot objects under the grid; they are bound to data later by
		/// SetInventory.
		/// </summary>
		protected virtual void InitSlots()
		{
			// Slots.
			Slots = new List<InventorySlotController>();
			for (int i = 0; i < SlotsCount; i++)
			{
				GameObject slot = NGUITools.AddChild(SlotsGrid.gameObject, SlotItemPrefab);
				slot.name = "Slot_" + i;

				// Initial creation.
				InventorySlotController slotController = slot.GetComponent<InventorySlotController>();

				// Add to collection.
				Slots.Add(slotController);
			}

			// NGUI grids lay out children only on Reposition, so new slots would overlap without
			// it.
			SlotsGrid.Reposition();
		}

		/// <summary>
		/// Slot i maps to inventory slot i, so the inventory must have at least Slots.Count slots.
		/// </summary>
		public void SetInventory(InventoryBase inventory)
		{
			_inventory = inventory;

			// Set initial data once.
			for (int i = 0; i < Slots.Count; i++)
			{
				Slots[i].Init(GameManager, inventory, i);
			}
		}

		public override bool Show(Dictionary<string, object> showParams)
		{
			base.Show(showParams);

			_player.Interface.MainHud.SwitchHudMode(MainHudMode.Inventory);
			_player.Interface.QuickslotsPanel.SetLockSelection(true);
			// Movement and quick slot selection stay locked until Close unlocks them.
			_player.MoveController.Locked = true;

			// Force update.
			_player.Inventory.NeedsRefresh = true;

			// The box panel is shown only when the flag is true and box data is also given; if the
			// flag is set without data the panel keeps its previous state.
			if (ShowParams.ContainsKey("inventory_box_panel") && (bool)ShowParams["inventory_box_panel"])
			{
				if (ShowParams.ContainsKey("inventory_box_data"))
				{
					EnableNeededPanel(InventoryBoxPanel.gameObject);
					InventoryBoxPanel.Init(GameManager);
					InventoryBoxPanel.SetInventory(ShowParams["inventory_box_data"] as InventoryBase);
				}
			}
			else
			{
				InventoryBoxPanel.gameObject.SetActive(false);
			}

			return true;
		}

		private void EnableNeededPanel(GameObject panelGo)
		{
			InventoryBoxPanel.gameObject.SetActive(InventoryBoxPanel.gameObject == panelGo);
		}

		public virtual void Refresh()
		{
			if (_inventory == null)
			{
				return;
			}

			for (int i = 0; i < Slots.Count; i++)
			{
				// A holder whose amount has dropped to zero is cleared so the slot shows as empty.
				if (Slots[i].ItemHolder != null && Slots[i].ItemHolder.Amount == 0)
				{
					Slots[i].ItemHolder = null;
				}

				Slots[i].UpdateView();
			}
		}

		public void Close()
		{
			_player.Interface.QuickslotsPanel.SetLockSelection(false);

			// Secondary panels just hide; the main player panel also restores the previous HUD
			// mode.
			if (GameManager.LevelManager.Player.Interface.InventoryPanel != this)
			{
				Hide();
			}
			else
			{
				_player.Interface.MainHud.SwitchToPreviousHudMode();
				_player.Interface.InventoryPanel.Hide();
			}

			_player.PlayerEquipmentController.UpdateItem();
			_player.MoveController.Locked = false;
		}

		private void Update()
		{
			OnUpdate();
		}


		protected virtual void OnUpdate()
		{
			// The flag is reset before refreshing so a change made during the refresh triggers
			// another pass next frame.
			if (_inventory != null && _inventory.NeedsRefresh)
			{
				_inventory.NeedsRefresh = false;
				Refresh();
			}

			// In order to close this window when player dies.
			if (GameManager.LevelManager.Player.IsDead && IsShowing)
			{
				// IsShowing is cleared before destroying so this runs only once.
				IsShowing = false;
				Destroy(gameObject);
			}
		}
	}
}
