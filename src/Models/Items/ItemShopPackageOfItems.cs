/*
 * Describes a shop bundle read from JSON. GetModel fills the name, icon, description and price,
 * flags the object as a package, and stores the items_in_package table as string keys with int
 * values.
 */
using Assets.Scripts.WorkWithFiles;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items
{
	public class ItemShopPackageOfItems : ItemBase
	{
		public Dictionary<string, int> ItemsInPackage;

		public ItemShopPackageOfItems() : base(null)
		{
		}

		public static ItemShopPackageOfItems GetModel(JSONObject jsonObj)
		{
			ItemShopPackageOfItems result = new ItemShopPackageOfItems();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			// IsPackage is set here, not in this class's constructor, so an instance created with
			// new alone is not flagged by this class.
			result.IsPackage = true;
			result.ItemsInPackage = MyJsonHelper.GetDictStringInt(jsonObj, "items_in_package");
			return result;
		}
	}
}
