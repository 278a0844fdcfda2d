/*
 * Describes a container item read from JSON. The constructor passes null to ItemBase and marks the
 * item Common for crafting and FluidCans for its item category. GetModel fills the shared item
 * fields plus the liquid the can holds and its volume, and it reads no prefab key.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemFluidCan : ItemBase
	{
		public string LiquidType;
		public float CanVolume;

		public ItemFluidCan() : base(null)
		{
			CraftCategory = CraftCategory.Common;
			ItemCategory = ItemCategory.FluidCans;
		}

		public static ItemFluidCan GetModel(JSONObject jsonObj)
		{
			ItemFluidCan result = new ItemFluidCan();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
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
			// LiquidType and CanVolume are copied as given, so a can_volume of 0 is stored as is
			// with no range check here.
			result.LiquidType = MyJsonHelper.GetStringField(jsonObj, "liquid_type");
			result.CanVolume = MyJsonHelper.GetFloatField(jsonObj, "can_volume");
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
