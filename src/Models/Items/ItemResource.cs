/*
 * Creates a resource-category item from JSON. GetModel fills the shared fields, the stack settings
 * and Prefab, and attaches a ConversionOfItem when the object has a conversion entry. Neither the
 * constructor nor GetModel assigns IsMining, so objects returned here have it false.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemResource : ItemBase
	{
		public string Prefab;
		public bool IsMining;
		public ConversionOfItem Conversion;

		public ItemResource() : base(null)
		{
			CraftCategory = CraftCategory.Resource;
		}

		public static ItemResource GetModel(JSONObject jsonObj)
		{
			ItemResource result = new ItemResource();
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
			// IsStackable and MaxInSlot are read separately, so max_in_slot is kept even when
			// is_stackable is false.
			result.IsStackable = MyJsonHelper.GetBoolField(jsonObj, "is_stackable");
			result.MaxInSlot = MyJsonHelper.GetIntField(jsonObj, "max_in_slot");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			// Without a conversion key, Conversion remains null. With one, converter_type and
			// convert_result are read from that nested object, not the top level.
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
