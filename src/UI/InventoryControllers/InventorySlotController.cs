namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Controllers.World.Base;
	using Assets.Scripts.Models.Items;
	using Assets.Scripts.UI.HUD;
	using System.Linq;
	using UnityEngine;

	// Controller for single slot in inventory panel and in items converters and furnace containers.
	// Accepts drop event, starts drag event and when such event appears handles exchanging item holders.
	public class InventorySlotController : MonoBehaviour
	{
		// Label for amount of items in this slot.
		public UILabel ItemAmountLabel;

		// Icon of item.
		public UISprite ItemIcon;

		// Each item should have category icon.
		public UISprite CategoryIcon;

		// Object with condition sprite.
		public GameObject ConditionObject;

		// Sprite of item condition level.
		public UISprite ConditionSprite;

		// Link to game manager.
		protected GameManager GameManager;

		// Inventory item holder which is dragged at this moment. Also works as flag of drag & drop action.
		protected GameObject DragObject;

		// Starting item's image height. Used in order to preserve ratio on image adjustments.
		protected int StartImageHeight;

		// Link to main inventory panel in order not to search it because of total number of slots (it's too long).
		protected InventoryPanel MainInventoryPanel;

		/// <summary>
		/// Gets the slot identifier in inventory.
		/// </summary>
		/// <value>The identifier.</value>
		public int InventorySlotId { get; protected set; }

		/// <summary>
		/// Gets or sets the inventory.
		/// </summary>
		/// <value>The inventory.</value>
		public InventoryBase Inventory { get; protected set; }

		/// <summary>
		/// Gets or sets the item holder.
		/// Holder of some items.
		/// </summary>
		/// <value>The item holder.</value>
		public virtual ItemHolder ItemHolder
		{
			// Reads through to the inventory, so the slot holds no item state of its own; Init
			// must run first.
			get
			{
				return Inventory.Slots[InventorySlotId];
			}
			set
			{
				Inventory.Slots[InventorySlotId] = value;
			}
		}

		/// <summary>
		/// This method highly similar to singleton. It should be called after creation of item slot object.
		/// </summary>
		/// <param name="gameManager">Link to main game controller.</param>
		/// <param name="inventory">Inventory object.</param>
		/// <param name="inventorySlotId">Unique slot identifier in set of items inside inventory.</param>
		public virtual void Init(GameManager gameManager, InventoryBase inventory, int inventorySlotId)
		{
			GameManager = gameManager;
			InventorySlotId = inventorySlotId;
			Inventory = inventory;
			MainInventoryPanel = GameManager.LevelManager.Player.Interface.InventoryPanel;
			// Captured once so later resizing of the icon keeps its original height.
			StartImageHeight = ItemIcon.height;

			if (ConditionObject != null)
			{
				ConditionObject.SetActive(false);
			}
		}

		public void UpdateView()
		{
			if (ItemHolder != null)
			{
				// Display icon.
				ItemIcon.enabled = true;
				ItemIcon.spriteName = ItemHolder.Item.Icon;

				// Need category icon.
				if (!string.IsNullOrEmpty(ItemHolder.Item.CategoryIcon))
				{
					CategoryIcon.gameObject.SetActive(true);
					CategoryIcon.spriteName = ItemHolder.Item.CategoryIcon;
					// Category icon is scaled to 40 by 40 whatever its source size.
					GameHelper.SetSpriteSizeByHeight(CategoryIcon, 40, 40);
				}
				else
				{
					CategoryIcon.gameObject.SetActive(false);
				}

				// Display item amount.
				if (ItemHolder.Item.IsStackable)
				{
					ItemAmountLabel.text = ItemHolder.Amount.ToString();
				}
				else
				{
					ItemAmountLabel.text = string.Empty; // One item - no need in number.
				}

				// Adjust image.
				GameHelper.SetSpriteSizeByHeight(ItemIcon, StartImageHeight, StartImageHeight);

				// Breakable condition.
				if (ConditionObject != null)
				{
					// Display item condition if needed.
					if (ItemHolder.Item.IsBreakable)
					{
						ConditionObject.SetActive(true);
						// Example: condition 30 with 120 max points gives a fill of 0.25.
						ConditionSprite.fillAmount = ItemHolder.Condition / ItemHolder.Item.MaxConditionPoints;
					}
					else if (ItemHolder.Item is ItemFluidCan)
					{
						ConditionObject.SetActive(true);
						// Fill is the share of the can volume holding fluid.
						ConditionSprite.fillAmount = ItemHolder.FluidAmount / (ItemHolder.Item as ItemFluidCan).CanVolume;
					}
					else
					{
						ConditionObject.SetActive(false);
					}
				}
			}
			else
			{
				// If slot is empty - clear all data.
				ClearView();
			}
		}

		private void InstantiateDragObject()
		{
			DragObject = GameResourcesManager.AddChildFromReference(gameObject, "InventoryDraggableItem");

			// Align drag object to the top left corner of parent widget.
			DragObject.transform.localPosition = Vector3.zero;
			DragObject.transform.localScale = Vector3.one;

			var draggableItem = DragObject.GetComponent<InventoryDraggableItem>();
			draggableItem.Init(ItemHolder);
		}

		private void ClearView()
		{
			ItemIcon.enabled = false;
			ItemAmountLabel.text = string.Empty;

			if (CategoryIcon.gameObject != null)
			{
				CategoryIcon.gameObject.SetActive(false);
			}

			if (ConditionObject != null)
			{
				ConditionObject.SetActive(false);
			}
		}

		#region NGUI_Callbacks
		// Item drag started.
		private void OnDragStart()
		{
			// Any open item info is closed when a drag starts, even from an empty slot.
			ClearItemInfoData();

			if (ItemHolder == null)
			{
				return;
			}

			InstantiateDragObject();

			// Hide dragged item in inventory slot.
			ClearView();
		}

		// Item dragging.
		private void OnDrag(Vector2 delta)
		{
			if (ItemHolder == null)
			{
				return;
			}

			Vector3 position = DragObject.transform.localPosition;
			/* PixelSizeAdjustment Sync with item dragging */
			float pixelAdjusment = GameManager.DisplayManager.UIRoot.pixelSizeAdjustment;
			position.x += (delta.x * pixelAdjusment);
			position.y += (delta.y * pixelAdjusment);
			DragObject.transform.localPosition = position;
		}

		// Item dragging ended.
		private void OnDragEnd()
		{
			// The drag object is destroyed even when the drop has already emptied this slot.
			Destroy(DragObject);

			if (ItemHolder == null)
			{
				return;
			}

			// Restore data.
			UpdateView();
		}

		// Slot has been dropped on another slot.
		private void OnDrop(GameObject go)
		{
			InventorySlotController slotContr = go.GetComponent<InventorySlotController>();

			// Drops from empty slots are ignored; the method runs on the target slot, with go as
			// the dragged source.
			if (slotContr != null && slotContr.ItemHolder != null)
			{
				AnotherSlotDropped(slotContr);
			}
		}

		// Slot click.
		private void OnClick()
		{
			// Display item data.
			if (MainInventoryPanel != null && MainInventoryPanel.SelectedItemInfoWidget.GetCurrentItem() != ItemHolder)
			{
				MainInventoryPanel.SelectedItemInfoWidget.SetItem(ItemHolder);
			}
			return;
		}
		#endregion

		/// <summary>
		/// Chooses between a move in the same inventory and a move between two inventories by
		/// reference equality.
		/// </summary>
		protected virtual void AnotherSlotDropped(InventorySlotController slotContr)
		{
			if (slotContr.Inventory == Inventory)
			{
				MoveInsideInventory(slotContr);
			}
			else
			{
				MoveFromAnotherInventory(slotContr);
			}
		}

		protected void MoveInsideInventory(InventorySlotController slotContr)
		{
			// First and second slots has same stackable items.
			if (ItemHolder != null && IsSameStackType(ItemHolder, slotContr.ItemHolder))
			{
				// Sum up amounts.
				ItemHolder.Amount += slotContr.ItemHolder.Amount;

				// The merged source holder is removed from the inventory before its slot is
				// cleared.
				Inventory.Remove(slotContr.ItemHolder);

				slotContr.ItemHolder = null;
				UpdateView();
				slotContr.UpdateView();
			}
			else
			{
				// Exchange item holders between slots.
				ItemHolder tmpHolder = slotContr.ItemHolder;
				slotContr.ItemHolder = ItemHolder;
				ItemHolder = tmpHolder;

				slotContr.UpdateView();
				UpdateView();
			}
		}

		protected void MoveFromAnotherInventory(InventorySlotController slotContr)
		{
			// First and second slots has same stackable items.
			if (ItemHolder != null && IsSameStackType(ItemHolder, slotContr.ItemHolder))
			{
				// Sum up amounts.
				ItemHolder.Amount += slotContr.ItemHolder.Amount;

				slotContr.Inventory.Remove(slotContr.ItemHolder);

				slotContr.ItemHolder = null;
				UpdateView();
				slotContr.UpdateView();
			}
			else
			{
				// Exchange item holders between slots.
				ItemHolder tmpHolder = ItemHolder;
				ItemHolder = slotContr.ItemHolder;
				slotContr.ItemHolder = tmpHolder;

				slotContr.UpdateView();
				UpdateView();
			}
		}

		private bool IsSameStackType(ItemHolder itemHolder1, ItemHolder itemHolder2)
		{
			// Items match when the target's names contain the source's first name; only the
			// target's stackability is checked.
			return itemHolder1.Item.Names.Contains(itemHolder2.Item.Names[0]) & itemHolder1.Item.IsStackable;
		}

		private void ClearItemInfoData()
		{
			if (MainInventoryPanel != null)
			{
				MainInventoryPanel.SelectedItemInfoWidget.SetItem(null);
			}
		}
	}
}
