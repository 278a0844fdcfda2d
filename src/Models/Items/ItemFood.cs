/*
 * Turns a JSON object into a consumable food item. GetModel fills the common fields and reads the
 * effects table, copying five known keys into the per-stat effect fields from ItemConsumable. It
 * builds an optional ConversionOfItem when a conversion object exists. Effects keeps the full
 * table, so keys beyond those five remain available there.
 */
using Assets.Scripts.WorkWithFiles;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items
{
	public class ItemFood : ItemConsumable
	{
		/// <summary>
		/// Holds the full effects table from JSON; the five stat fields hold copies of selected
		/// entries.
		/// </summary>
		public Dictionary<string, int> Effects;
		public ConversionOfItem Conversion;

		public ItemFood()
		{
			CraftCategory = CraftCategory.Common;
		}

		public static ItemFood GetModel(JSONObject jsonObj)
		{
			ItemFood result = new ItemFood();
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
			result.IsStackable = MyJsonHelper.GetBoolField(jsonObj, "is_stackable");
			result.MaxInSlot = MyJsonHelper.GetIntField(jsonObj, "max_in_slot");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			result.LeaveAfterUse = MyJsonHelper.GetDictStringInt(jsonObj, "leave_after_use");
			result.Effects = MyJsonHelper.GetDictStringInt(jsonObj, "effects");
			// Each stat field is set only when its key is present. For effects {"health": 10,
			// "thirst": -5}, HealthEffect becomes 10 and ThirstEffect becomes -5, while the other
			// three keep their values from construction.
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
			// Conversion stays null without a conversion key, so callers must check it before
			// reading ConverterType or ConvertResult. With the key, both values are read from the
			// nested object, not the top level.
			if (jsonObj.HasField("conversion"))
			{
				JSONObject jsonConvert = jsonObj.GetField("conversion");
				result.Conversion = new ConversionOfItem();
				result.Conversion.ConverterType = MyJsonHelper.GetStringField(jsonConvert, "converter_type");
				result.Conversion.ConvertResult = MyJsonHelper.GetDictStringInt(jsonConvert, "convert_result");
			}
			return result;
		}
	}
}
