namespace Assets.Scripts.UI.Craft
{
    /// <summary>
    /// Outcome of CraftController.CanStartCraft; Success is another name of Ok.
    /// </summary>
    public enum TryToStartCraftState
    {
        Ok,
        NoInventoryPlace,
        NotEnoughResources,
        Success = Ok
    }
}
