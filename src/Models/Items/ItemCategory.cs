/*
 * Values of ItemBase.ItemCategory; a definition that sets none has None.
 */
namespace Assets.Scripts.Models.Items
{
	public enum ItemCategory
	{
		None,
		FluidCans,
		Seeds
	}
}
