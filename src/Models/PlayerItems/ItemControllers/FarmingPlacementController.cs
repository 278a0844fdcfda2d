namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    /// <summary>
    /// Crop template: planting is allowed only while the template stands on a surface, not over
    /// water or in the air.
    /// </summary>
    public class FarmingPlacementController : GroundPlacementItemController
    {
    }
}
