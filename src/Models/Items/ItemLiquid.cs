/*
 * Reads a liquid item from JSON. The constructor passes null to ItemBase and sets no categories.
 * GetModel copies the names, icon, price and craft values onto the new instance before returning
 * it.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemLiquid : ItemBase
	{
		public ItemLiquid() : base(null) { }

		public static ItemLiquid GetModel(JSONObject jsonObj)
		{
			ItemLiquid result = new ItemLiquid();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			// Only a non-empty description replaces the value held after construction.
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			// The price wrapper is created separately for each item, then filled from shop_price.
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.CraftPointsToLearn = MyJsonHelper.GetFloatField(jsonObj, "craft_points_to_learn");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
