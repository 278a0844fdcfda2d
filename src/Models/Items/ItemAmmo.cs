using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	/// <summary>
	/// Ammunition kept in stacks; a firearm names it in its ammo field, and a shot hits with its
	/// DamagePoints.
	/// </summary>
	public class ItemAmmo : ItemBase
	{
		public ItemAmmo() : base(null)
		{
		}

		/// <summary>
		/// Builds ammunition from JSON, with its stacking settings.
		/// </summary>
		public static ItemAmmo GetModel(JSONObject jsonObj)
		{
			ItemAmmo result = new ItemAmmo();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.IsStackable = MyJsonHelper.GetBoolField(jsonObj, "is_stackable");
			result.MaxInSlot = MyJsonHelper.GetIntField(jsonObj, "max_in_slot");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			result.DamagePoints = MyJsonHelper.GetIntField(jsonObj, "damage_points");
			return result;
		}
	}
}
