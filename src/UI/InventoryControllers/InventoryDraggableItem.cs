namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers.World.Base;
	using UnityEngine;

	// Picture of the item that follows the pointer while a slot is dragged.
	public class InventoryDraggableItem : MonoBehaviour
	{
		public UISprite ItemIcon;
		public UILabel ItemAmountLabel;

		public void Init(ItemHolder itemHolder)
		{
			ItemIcon.spriteName = itemHolder.Item.Icon;
			ItemAmountLabel.text = itemHolder.Item.IsStackable ? itemHolder.Amount.ToString() : string.Empty;
		}
	}
}
