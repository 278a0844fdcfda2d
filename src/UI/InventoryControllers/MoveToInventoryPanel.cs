/*
 * Shows one item's icon, localized name and description and lets the player choose, with a scroll
 * bar, how much of the source slot's stack to move into a destination slot. Show stores the source
 * holder and both slots. Update redraws the "moved / total" label every frame while a holder is
 * stored. OnOkClicked applies the move, refreshes both slot views and the player's equipped item,
 * then hides the panel. Initialize must run before OnOkClicked, because that method reads the
 * stored game manager.
 */
namespace Assets.Scripts.UI.InventoryControllers
{
	using System.Linq;
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Controllers.World.Base;
	using Assets.Scripts.Models;
	using FactoryManager = Assets.Scripts.Models.FactoryManager;
	using UnityEngine;

	// Control to grab certain amount of items from current slot into free slot of another inventory.
	public class MoveToInventoryPanel : MonoBehaviour
	{
		public UISprite IconSprite;
		public UILabel ItemNameLabel;
		public UILabel ItemDescriptionLabel;
		public UILabel AmountLabel;
		public UIScrollBar ScrollBar;
		public GameObject RootObject;

		private GameManager _gameManager;
		private ItemHolder _itemHolder;
		private InventorySlotController _sourceSlot;
		private InventorySlotController _destSlot;
		private int _startImageHeight;

		public void Initialize(GameManager gameManager)
		{
			_gameManager = gameManager;
		}

		public void Show(InventorySlotController sourceSlot, InventorySlotController destSlot)
		{
			_itemHolder = sourceSlot.ItemHolder;
			_sourceSlot = sourceSlot;
			_destSlot = destSlot;

			IconSprite.spriteName = _itemHolder.Item.Icon;
			_startImageHeight = IconSprite.height;
			// The icon is sized from the height it had before this call.
			GameHelper.SetSpriteSizeByHeight(IconSprite, _startImageHeight, 0);

			ItemNameLabel.text = Localization.Get(_itemHolder.Item.LocalizedName);
			ItemDescriptionLabel.text = Localization.Get(_itemHolder.Item.LocalizedDescription);

			RootObject.SetActive(true);
		}

		public void Hide()
		{
			RootObject.SetActive(false);
		}

		private void Update()
		{
			if (_itemHolder != null)
			{
				// The scroll bar value (0 to 1) is multiplied by the stack size and truncated,
				// e.g. value 0.5 on 7 items shows "3 / 7".
				AmountLabel.text = ((int)(ScrollBar.value * _itemHolder.Amount)).ToString() + " / " + _itemHolder.Amount;	
			}
		}

		public void OnOkClicked()
		{
			if (_itemHolder != null)
			{
				// The same truncation as the label, so the amount applied matches the amount
				// shown. For example, 0.1 on 5 items gives 0, so nothing moves, but the equipment
				// update and Hide below still run.
				int movedAmount = (int)(ScrollBar.value * _itemHolder.Amount);
				if (movedAmount > 0)
				{
					// Transfer all.
					if (movedAmount == _itemHolder.Amount)
					{
						// Second slot is not empty.
						if (_destSlot.ItemHolder != null)
						{
							// Both slots contain same stackable items.
							if (_destSlot.ItemHolder.Item.Names.Contains(_sourceSlot.ItemHolder.Item.Names[0]) &&
							    _sourceSlot.ItemHolder.Item.IsStackable)
							{
								// Sum up amounts.
								_destSlot.ItemHolder.Amount += movedAmount;
								_sourceSlot.Inventory.Remove(_sourceSlot.ItemHolder);
								_sourceSlot.ItemHolder = null;
							}
							else
							{
								// Exchange item holders between slots.
								var tmpHolder = _destSlot.ItemHolder;
								// When the items differ or are not stackable, the whole stack
								// trades places with the destination's holder instead of merging.
								_destSlot.ItemHolder = _sourceSlot.ItemHolder;
								_sourceSlot.ItemHolder = tmpHolder;
							}
						}
						else
						{
							_destSlot.ItemHolder = _sourceSlot.ItemHolder;
							_sourceSlot.Inventory.Remove(_sourceSlot.ItemHolder);
							_sourceSlot.ItemHolder = null;
						}
					}
					// Transfer only portion of item (or stack of items).
					else if (movedAmount < _itemHolder.Amount)
					{
						// Second slot is empty - just copy all amount of data.
						if (_destSlot.ItemHolder == null)
						{
							// A partial move into an empty slot creates a new holder for the same
							// item, looked up by its first name, e.g. moving 3 of 7 puts 3 here
							// and leaves 4 in the source.
							_destSlot.ItemHolder = FactoryManager.ItemHolderFactory.GetItem(_sourceSlot.ItemHolder.Item.Names[0], movedAmount);
							_sourceSlot.ItemHolder.Amount -= movedAmount;
						}
						else
						{
							// Both slots contain same stackable items.
							if (_destSlot.ItemHolder.Item.Names.Contains(_sourceSlot.ItemHolder.Item.Names[0]) && 
							    _sourceSlot.ItemHolder.Item.IsStackable)
							{
								// Sum up amounts.
								_destSlot.ItemHolder.Amount += movedAmount;
								_sourceSlot.ItemHolder.Amount -= movedAmount;
							}
							else
							{
								// When the destination holds a different item, the portion goes
								// into the destination inventory through Add. The source shrinks
								// only if Add returns true.
								if (_destSlot.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem(_sourceSlot.ItemHolder.Item.Names[0], movedAmount)))
								{
									_sourceSlot.ItemHolder.Amount -= movedAmount;
								}
							}
						}
					}

					_destSlot.UpdateView();
					_sourceSlot.UpdateView();
				}
			}

			// This runs even when nothing moved, so the player's equipped item always follows the
			// slot contents after OK.
			_gameManager.LevelManager.Player.PlayerEquipmentController.UpdateItem();
			Hide();
		}

		public void OnCancelClicked()
		{
			Hide();
		}
	}
}
