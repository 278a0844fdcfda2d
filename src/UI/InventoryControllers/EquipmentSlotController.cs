namespace Assets.Scripts.UI.InventoryControllers
{
	using Assets.Scripts.Controllers;
	using Assets.Scripts.Controllers.World.Base;

	// Slot for a worn item (hat, vest, pants, boots). It is addressed by its wear point instead of
	// a grid index.
	public class EquipmentSlotController : InventorySlotController
	{
		public WearPoint WearPoint;

		public override ItemHolder ItemHolder
		{
			get
			{
				return (Inventory as Inventory).EquipmentSlots[(int)WearPoint];
			}
			set
			{
				(Inventory as Inventory).SetEquipmentSlotItem((int)WearPoint, value);
			}
		}
	}
}
