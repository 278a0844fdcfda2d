using System;
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	/// <summary>
	/// A raft part built with the building hammer: Prefab is the built part, TemplatePrefab the
	/// preview held while aiming, and ConstructionType the kind of placer it snaps to.
	/// </summary>
	public class ItemConstruction : ItemBase
	{
		public ConstructionObjectType ConstructionType;
		public string TemplatePrefab;

		public ItemConstruction() : base(null)
		{
		}

		/// <summary>
		/// Builds a raft part from JSON; construction_type is a ConstructionObjectType name.
		/// </summary>
		public static ItemConstruction GetModel(JSONObject jsonObj)
		{
			ItemConstruction result = new ItemConstruction();
			result.Names = MyJsonHelper.GetListStringField(jsonObj, "names");
			result.LocalizedName = MyJsonHelper.GetStringField(jsonObj, "localized_name");
			result.Icon = MyJsonHelper.GetStringField(jsonObj, "icon");
			result.Prefab = MyJsonHelper.GetStringField(jsonObj, "prefab");
			result.TemplatePrefab = MyJsonHelper.GetStringField(jsonObj, "template_prefab");
			string localizedDescription = MyJsonHelper.GetStringField(jsonObj, "localized_description");
			if (!string.IsNullOrEmpty(localizedDescription))
			{
				result.LocalizedDescription = localizedDescription;
			}
			result.ConstructionType = (ConstructionObjectType)Enum.Parse(typeof(ConstructionObjectType), MyJsonHelper.GetStringField(jsonObj, "construction_type"), true);
			result.CraftTime = MyJsonHelper.GetFloatField(jsonObj, "craft_time");
			result.MaxConditionPoints = MyJsonHelper.GetFloatField(jsonObj, "max_condition_points");
			result.Recipe = MyJsonHelper.GetDictStringInt(jsonObj, "recipe");
			return result;
		}
	}
}
