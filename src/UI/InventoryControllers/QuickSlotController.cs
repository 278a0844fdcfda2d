namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Controllers.World.Base;

	// Controller for quick slots panel. Should be added to slot item object.
	public class QuickSlotController : InventorySlotController
	{
		/// <summary>
		/// Gets parent quickslot panel object.
		/// </summary>
		/// <value>The parent quick slot panel.</value>
		public QuickslotsPanel ParentPanel;

		/// <summary>
		/// Current item which selected for usage by user.
		/// </summary>
		public bool Selected;

		/// <summary>
		/// Gets or sets the item holder.
		/// Holder of some items.
		/// </summary>
		/// <value>The item holder.</value>
		public override ItemHolder ItemHolder
		{
			get
			{
				// Needs the concrete Inventory type; another InventoryBase would give null here.
				var myInventory = (Inventory as Inventory);
				return myInventory.QuickSlots[InventorySlotId];
			}
			set
			{
				var myInventory = (Inventory as Inventory);
				myInventory.QuickSlots[InventorySlotId] = value;
			}
		}

		/// <summary>
		/// This method highly similar to singleton. It should be called after creation of item slot object.
		/// </summary>
		/// <param name="gameManager">Link to main game controller.</param>
		/// <param name="inventory">Inventory object.</param>
		/// <param name="inventorySlotId">Unique slot identifier in set of items inside inventory.</param>
		public override void Init(GameManager gameManager, InventoryBase inventory, int inventorySlotId)
		{
			GameManager = gameManager;
			InventorySlotId = inventorySlotId;
			Inventory = inventory;
			ParentPanel = gameManager.LevelManager.Player.Interface.QuickslotsPanel;
			MainInventoryPanel = GameManager.LevelManager.Player.Interface.InventoryPanel;
			StartImageHeight = ItemIcon.height;

			if (ConditionObject != null)
			{
				ConditionObject.SetActive(false);
			}

			// The click goes to the panel, which handles selecting and using the item.
			UIEventListener.Get(gameObject).onClick += ParentPanel.OnSlotClicked;
		}

		protected override void AnotherSlotDropped(InventorySlotController slotContr)
		{
			base.AnotherSlotDropped(slotContr);
			// The active selection is cleared if it was either slot in the swap, so it never
			// points to moved content.
			if (ParentPanel.ActiveSlot == this || ParentPanel.ActiveSlot == slotContr)
			{
				ParentPanel.ActiveSlot = null;
			}
			MainInventoryPanel = GameManager.LevelManager.Player.Interface.InventoryPanel;
			// When the inventory window is open, equipment is refreshed on Close instead.
			if (!MainInventoryPanel.IsShowing)
			{
				GameManager.LevelManager.Player.PlayerEquipmentController.UpdateItem();
			}
		}
	}
}
