/*
 * Builds a decor-category placeable item from JSON that can also describe storage. GetModel sets
 * the prefab pair from ItemGroundPlaced and the usual craft fields, then reads have_inventory and
 * inventory_slots.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemFurniture : ItemGroundPlaced
	{
		/// <summary>
		/// HaveInventory and InventorySlots are read independently, so a slot count is stored even
		/// when HaveInventory is false.
		/// </summary>
		public bool HaveInventory;
		public int InventorySlots;

		public ItemFurniture()
		{
			CraftCategory = CraftCategory.Decor;
		}

		public static ItemFurniture GetModel(JSONObject jsonObj)
		{
			ItemFurniture result = new ItemFurniture();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.Prefab = MyJsonHelper.GetStringField(jsonObj, "prefab");
			result.TemplatePrefab = MyJsonHelper.GetStringField(jsonObj, "template_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			// A blank or missing description leaves the constructed value in place.
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}

			// Each item gets its own LockedInt before the price is assigned to its Value.
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.CraftPointsToLearn = MyJsonHelper.GetFloatField(jsonObj, "craft_points_to_learn");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			result.HaveInventory = MyJsonHelper.GetBoolField(jsonObj, "have_inventory");
			result.InventorySlots = MyJsonHelper.GetIntField(jsonObj, "inventory_slots");
			return result;
		}
	}
}
