/*
 * Reads a seed item from JSON. The constructor places it in the Seeds item category, and GetModel
 * copies the names, icon, the base_plant string, the price and the stack settings. No craft time,
 * recipe or workbench key is read, so those fields keep their values from construction.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemSeed : ItemBase
	{
		public string BasePlant;

		public ItemSeed() : base(null)
		{
			ItemCategory = ItemCategory.Seeds;
		}

		public static ItemSeed GetModel(JSONObject jsonObj)
		{
			ItemSeed result = new ItemSeed();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.BasePlant = MyJsonHelper.GetStringField(jsonObj, "base_plant");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}

			// Each seed gets its own price wrapper.
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			result.IsStackable = MyJsonHelper.GetBoolField(jsonObj, "is_stackable");
			result.MaxInSlot = MyJsonHelper.GetIntField(jsonObj, "max_in_slot");

			return result;
		}
	}
}
