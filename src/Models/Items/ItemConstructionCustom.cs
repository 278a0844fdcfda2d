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
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
