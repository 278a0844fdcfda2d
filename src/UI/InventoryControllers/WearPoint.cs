namespace Assets.Scripts.UI.InventoryControllers
{
	// Body place of an equipment slot; the value is the inventory's equipment slot index.
	public enum WearPoint
	{
		Head,
		Body,
		Legs,
		Feet
	}
}
