/*
 * Values of ItemBase.CraftCategory, the category an item definition carries.
 */
namespace Assets.Scripts.Models.Items
{
	public enum CraftCategory
	{
		Common,
		Decor,
		Weapons,
		Resource
	}
}
