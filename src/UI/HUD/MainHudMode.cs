namespace Assets.Scripts.UI.HUD
{
	// Set of HUD controls shown for what the player holds or does.
	public enum MainHudMode
	{
		Simple,
		Weapon,
		Construction,
		Inventory,
		Car
	}
}
