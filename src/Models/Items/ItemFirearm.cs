/*
 * Describes a hand-held weapon loaded from JSON. GetModel builds an instance with the Weapons
 * craft category and fills the fields inherited from ItemHandy and ItemBase. It maps the
 * weapon_category text to the WeaponCategory enum and copies the ammo, sound, capacity and range
 * keys into the fields declared here. Every call returns a new object and shares no state with
 * other calls.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemFirearm : ItemHandy
	{
		/// <summary>
		/// GetModel sets this from weapon_category and only ever produces Pistol, Rifle or None.
		/// </summary>
		public WeaponCategory Category;
		public float AttackTime;
		public string Ammo;
		// Вся информация про звуки:
		public string ShotSound;
		public string EmptySound;
		public string ReloadSound;
		public int MaxAmmo;
		public int ShootRange;

		public ItemFirearm()
		{
			CraftCategory = CraftCategory.Weapons;
		}

		public static ItemFirearm GetModel(JSONObject jsonObj)
		{
			ItemFirearm result = new ItemFirearm();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.Prefab = MyJsonHelper.GetStringField(jsonObj, "prefab");
			result.InHandPrefab = MyJsonHelper.GetStringField(jsonObj, "in_hand_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			string category = MyJsonHelper.GetStringField(jsonObj, "weapon_category");
			// None is assigned first, so any text other than the two exact matches falls back to
			// it. The == comparison is ordinal and case-sensitive, so "Rifle" or a null value both
			// give None.
			result.Category = WeaponCategory.None;
			if (category == "pistol")
			{
				result.Category = WeaponCategory.Pistol;
			}
			else if (category == "rifle")
			{
				result.Category = WeaponCategory.Rifle;
			}
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			result.DamagePoints = MyJsonHelper.GetIntField(jsonObj, "damage_points");
			result.AttackTime = MyJsonHelper.GetFloatField(jsonObj, "attack_time");
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.CraftPointsToLearn = MyJsonHelper.GetFloatField(jsonObj, "craft_points_to_learn");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			// Ammo is stored as the raw string from the ammo key, and nothing here checks it
			// against other items.
			result.Ammo = MyJsonHelper.GetStringField(jsonObj, "ammo");
			result.ShotSound= MyJsonHelper.GetStringField(jsonObj, "shot_sound");
			result.EmptySound = MyJsonHelper.GetStringField(jsonObj, "empty_sound");
			result.ReloadSound = MyJsonHelper.GetStringField(jsonObj, "reload_sound");
			result.MaxAmmo = MyJsonHelper.GetIntField(jsonObj, "max_ammo");
			result.ShootRange = MyJsonHelper.GetIntField(jsonObj, "shoot_range");
			return result;
		}
	}
}
