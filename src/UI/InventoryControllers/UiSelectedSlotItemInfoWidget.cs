/*
 * Displays the icon, localized name and description of the item in the clicked slot, and starts
 * hidden. SetItem with null, or with a holder that has no item, hides the widget but still records
 * the holder. GetCurrentItem returns that holder, so slot clicks can skip showing the same item
 * again.
 */
namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers.World.Base;
	using Assets.Scripts.UI.HUD;

	public class UiSelectedSlotItemInfoWidget : UiBaseWidget
	{
		public UISprite ItemIcon;
		public UILabel ItemNameLabel;
		public UILabel ItemDescriptionLabel;

		private ItemHolder _currentItem;
		
		protected override void OnInitialize()
		{
			Disable();
		}

		public void SetItem(ItemHolder itemHolder)
		{
			_currentItem = itemHolder;
			if (itemHolder != null && itemHolder.Item != null)
			{
				ItemIcon.spriteName = itemHolder.Item.Icon;
				GameHelper.SetSpriteSizeByHeight(ItemIcon, 92, 92);

				ItemNameLabel.text = Localization.Get(itemHolder.Item.LocalizedName);
				ItemDescriptionLabel.text = Localization.Get(itemHolder.Item.LocalizedDescription);
				Enable();
			}
			else
			{
				Disable();
			}
		}

		public ItemHolder GetCurrentItem()
		{
			return _currentItem;
		}
	}
}
