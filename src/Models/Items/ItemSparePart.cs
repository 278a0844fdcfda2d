/*
 * Builds a Common-category spare part from JSON. GetModel fills the names, icon, price,
 * description and craft fields, then marks the part breakable before returning it.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemSparePart : ItemBase
	{
		public string Prefab;
		public string TemplatePrefab;

		public ItemSparePart() : base(null)
		{
			CraftCategory = CraftCategory.Common;
		}

		public static ItemSparePart GetModel(JSONObject jsonObj)
		{
			ItemSparePart result = new ItemSparePart();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			// The price is read before the description here; the order has no effect because the
			// two are independent.
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.CraftPointsToLearn = MyJsonHelper.GetFloatField(jsonObj, "craft_points_to_learn");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			// IsBreakable is set by GetModel rather than the constructor, so a part created with
			// new alone is not marked by this class.
			result.IsBreakable = true;

			return result;
		}
	}
}
