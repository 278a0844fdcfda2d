namespace Assets.Scripts.UI.Farming
{
	/// <summary>
	/// Garden bed part of the inventory panel; the inventory panel inits it with the others.
	/// </summary>
	public class GardenBedPanel : UIView
	{
	}
}
