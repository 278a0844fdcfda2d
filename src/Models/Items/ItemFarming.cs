/*
 * Builds a decor-category farming item from one JSON object. GetModel creates the instance, whose
 * constructor sets the craft category, and copies each named key onto the fields inherited from
 * ItemGroundPlaced and ItemBase. This includes both prefab names and the stack settings.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemFarming : ItemGroundPlaced
	{
		public ItemFarming()
		{
			CraftCategory = CraftCategory.Decor;
		}

		public static ItemFarming GetModel(JSONObject jsonObj)
		{
			ItemFarming result = new ItemFarming();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.Prefab = MyJsonHelper.GetStringField(jsonObj, "prefab");
			result.TemplatePrefab = MyJsonHelper.GetStringField(jsonObj, "template_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			// The description is overwritten only when the key yields a non-empty string, so an
			// empty or absent value leaves whatever the field held after construction.
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}

			// Each item gets its own LockedInt, and Value can only be assigned once that instance
			// exists.
			result.ShopPrice = new Controllers.LockedData.LockedInt();
			result.ShopPrice.Value = MyJsonHelper.GetIntField(jsonObj, "shop_price");
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.CraftPointsToLearn = MyJsonHelper.GetFloatField(jsonObj, "craft_points_to_learn");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.NeedWorkbench = MyJsonHelper.GetBoolField(jsonObj, "need_workbench");
			result.IsStackable = MyJsonHelper.GetBoolField(jsonObj, "is_stackable");
			result.MaxInSlot = MyJsonHelper.GetIntField(jsonObj, "max_in_slot");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
