using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items.Base
{
	/// <summary>
	/// A melee tool held in hand, with a hit sound for each material it strikes.
	/// </summary>
	public class ItemTool : ItemHandy
	{
		public string AttackWoodSound;
		public string AttackStoneSound;
		public string AttackBodySound;
		public string AttackAirSound;

		/// <summary>
		/// Builds a melee tool from JSON, including its damage and its hit sounds.
		/// </summary>
		public static ItemTool GetModel(JSONObject jsonObj)
		{
			ItemTool result = new ItemTool();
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
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			result.AttackWoodSound = MyJsonHelper.GetStringField(jsonObj, "attack_wood_sound");
			result.AttackStoneSound = MyJsonHelper.GetStringField(jsonObj, "attack_stone_sound");
			result.AttackBodySound = MyJsonHelper.GetStringField(jsonObj, "attack_body_sound");
			result.AttackAirSound = MyJsonHelper.GetStringField(jsonObj, "attack_air_sound");
			return result;
		}
	}
}
