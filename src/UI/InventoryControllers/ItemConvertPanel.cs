namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Models.Interactive;
	using System.Collections.Generic;
	using UnityEngine;

	// Converter panel (furnace, butchery, cooking pot, etc).
	// Shows input pull of items, their conversion and output place.
	public class ItemConvertPanel : InventoryBoxPanel
	{
		// Maximal amount of slots should be added up.
		public int SecondInventorySlotsCount;

		// List of output inventory slots.
		public List<InventorySlotController> SecondInventorySlots;

		// Output inventory grid.
		public UIGrid SecondInventorySlotsGrid;

		// Output pool of items.
		public InventoryBase OutputInventory;

		// 'Start' action button.
		public GameObject StartConvertButton;

		// 'Stop' action button.
		public GameObject StopConvertButton;

		// Current converter object.
		private IStartable _currentObject;

		/// <summary>
		/// Display name for the converter panel.
		/// </summary>
		public string PanelName { get; set; }

		public override void Init(GameManager gameManager)
		{
			base.Init(gameManager);

			// Add event callbacks.
			UIEventListener.Get(StartConvertButton).onClick += StartConvert;
			// Handlers are added with +=, so calling Init again would add them twice.
			UIEventListener.Get(StopConvertButton).onClick += StopConvert;
		}

		/// <summary>
		/// SetConverterObject must run before this button can be used.
		/// </summary>
		public void StartConvert(GameObject go)
		{
			// Start conversion: take resources from input source and set timer on output place.
			_currentObject.StartAction();
		}

		public void StopConvert(GameObject go)
		{
			_currentObject.StopAction();
		}

		public void SetConverterObject(IStartable mainObject)
		{
			_currentObject = mainObject;
		}

		public void SetInventories(InventoryBase inputInventory, InventoryBase outputInventory)
		{
			// Sets input inventory.
			SetInventory(inputInventory);

			// Sets output inventory.
			OutputInventory = outputInventory;

			// Rebuilds the output slots each time inventories are set, destroying the old ones
			// first.
			InitSecondInventorySlots(OutputInventory.MaxSlotsAmount);

			// Set initial data once.
			for (int i = 0; i < SecondInventorySlots.Count; i++)
			{
				SecondInventorySlots[i].Init(GameManager, OutputInventory, i);
			}
		}

		protected void InitSecondInventorySlots(int slotsAmount)
		{
			if (SecondInventorySlots != null)
			{
				foreach (var slot in SecondInventorySlots)
				{
					Destroy(slot.gameObject);
				}

				SecondInventorySlots.Clear();
			}
			else
			{
				SecondInventorySlots = new List<InventorySlotController>();
			}

			for (int i = 0; i < slotsAmount; i++)
			{
				var slot = GameResourcesManager.AddChildFromReference(SecondInventorySlotsGrid.gameObject, "InventorySlot");
				slot.name = "Slot_" + i;

				// Initial creation.
				var slotController = slot.GetComponent<InventorySlotController>();

				// Add to collection.
				SecondInventorySlots.Add(slotController);
			}

			SecondInventorySlotsGrid.Reposition();
		}

		protected override void OnUpdate()
		{
			// Base update refreshes the input inventory; the output one is checked separately
			// here.
			base.OnUpdate();

			// Process output items inventory.
			if ((OutputInventory != null) && OutputInventory.NeedsRefresh)
			{
				OutputInventory.NeedsRefresh = false;
				UpdateOutputInventory();
			}
		}

		protected void UpdateOutputInventory()
		{
			if (OutputInventory == null)
			{
				return;
			}

			for (int i = 0; i < SecondInventorySlots.Count; i++)
			{
				// Cleanup.
				if (SecondInventorySlots[i].ItemHolder != null && SecondInventorySlots[i].ItemHolder.Amount == 0)
				{
					SecondInventorySlots[i].ItemHolder = null;
				}

				SecondInventorySlots[i].UpdateView();
			}

			// Repositions after the refresh so the grid layout stays current.
			SecondInventorySlotsGrid.Reposition();
		}
	}
}
