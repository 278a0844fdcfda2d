/*
 * Turns a JSON object into a medical consumable. GetModel fills the common item fields and this
 * class's own Prefab, then reads an effects table and copies up to five known stat keys into the
 * effect fields inherited from ItemConsumable. It reads no leave_after_use or conversion key, so
 * Conversion stays null on every object GetModel returns.
 */
using Assets.Scripts.WorkWithFiles;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items
{
	public class ItemMedical : ItemConsumable
	{
		public string Prefab;
		/// <summary>
		/// Holds the complete effects table; keys beyond the five stats are kept only here.
		/// </summary>
		public Dictionary<string, int> Effects;
		public ConversionOfItem Conversion;

		public ItemMedical()
		{
			CraftCategory = CraftCategory.Common;
		}

		public static ItemMedical GetModel(JSONObject jsonObj)
		{
			ItemMedical result = new ItemMedical();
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
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			// Stack settings are read here, so max_in_slot is stored even when is_stackable is
			// false.
			result.IsStackable = MyJsonHelper.GetBoolField(jsonObj, "is_stackable");
			result.MaxInSlot = MyJsonHelper.GetIntField(jsonObj, "max_in_slot");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			result.Effects = MyJsonHelper.GetDictStringInt(jsonObj, "effects");
			// A missing key leaves the matching field untouched. For {"health": 25}, only
			// HealthEffect changes, to 25.
			if (result.Effects.ContainsKey("health"))
			{
				result.HealthEffect = result.Effects["health"];
			}
			if (result.Effects.ContainsKey("hunger"))
			{
				result.HungerEffect = result.Effects["hunger"];
			}
			if (result.Effects.ContainsKey("thirst"))
			{
				result.ThirstEffect = result.Effects["thirst"];
			}
			if (result.Effects.ContainsKey("energy"))
			{
				result.EnergyEffect = result.Effects["energy"];
			}
			if (result.Effects.ContainsKey("comfort"))
			{
				result.ComfortEffect = result.Effects["comfort"];
			}
			return result;
		}
	}
}
