using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items.SpecialItems
{
	/// <summary>
	/// A torch held in hand for light; it is not swung as a weapon.
	/// </summary>
	public class ItemTorch : ItemHandy
	{
		/// <summary>
		/// Builds a torch from JSON.
		/// </summary>
		public static ItemTorch GetModel(JSONObject jsonObj)
		{
			ItemTorch result = new ItemTorch();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.InHandPrefab = MyJsonHelper.GetStringField(jsonObj, "in_hand_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
