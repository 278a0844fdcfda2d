/*
 * Builds a decor-category item with a prefab and a template prefab from JSON. It derives directly
 * from ItemBase, so it declares those two fields itself instead of taking them from
 * ItemGroundPlaced. Its constructor does not set IsSelectable.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemOutside : ItemBase
	{
		public string Prefab;
		public string TemplatePrefab;

		public ItemOutside() : base(null)
		{
			CraftCategory = CraftCategory.Decor;
		}

		public static ItemOutside GetModel(JSONObject jsonObj)
		{
			ItemOutside result = new ItemOutside();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.Prefab = MyJsonHelper.GetStringField(jsonObj, "prefab");
			result.TemplatePrefab = MyJsonHelper.GetStringField(jsonObj, "template_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			// The description is replaced only when the JSON gives a non-empty string.
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}

			// A separate LockedInt is made for each item and then given the shop_price value.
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
