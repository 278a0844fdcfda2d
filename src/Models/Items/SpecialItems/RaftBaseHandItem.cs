using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items.SpecialItems
{
	/// <summary>
	/// One of the raft's base hand tools (hook, hatchet, fishing rod, building hammer); the
	/// equipment picks the tool's controller by its name.
	/// </summary>
	public class RaftBaseHandItem : ItemHandy
	{
		/// <summary>
		/// Builds a raft hand tool from JSON; an empty in_hand_prefab leaves the tool unselectable
		/// in hand.
		/// </summary>
		public static RaftBaseHandItem GetModel(JSONObject jsonObj)
		{
			RaftBaseHandItem result = new RaftBaseHandItem();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.InHandPrefab = MyJsonHelper.GetStringField(jsonObj, "in_hand_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			result.DamagePoints = MyJsonHelper.GetIntField(jsonObj, "damage_points");
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.IsUsedUnderwater = MyJsonHelper.GetBoolField(jsonObj, "is_used_underwater");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
