using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	/// <summary>
	/// A piece placed on a custom placer of a raft part; Prefab is the placed object.
	/// </summary>
	public class ItemConstructionCustom : ItemBase
	{
		public ItemConstructionCustom() : base(null)
		{
			CraftCategory = CraftCategory.Decor;
		}

		/// <summary>
		/// Builds a custom piece from JSON.
		/// </summary>
		public static ItemConstructionCustom GetModel(JSONObject jsonObj)
		{
			ItemConstructionCustom result = new ItemConstructionCustom();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.Prefab = MyJsonHelper.GetStringField(jsonObj, "prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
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
