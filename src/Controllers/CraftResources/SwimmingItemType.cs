namespace Assets.Scripts.Controllers.CraftResources
{
    /// <summary>
    /// Kind of a floating item, set on its prefab.
    /// </summary>
    public enum SwimmingItemType
    {
        Wood,
        Seaweed,
        Tincan,
        Coconut,
        Barrel
    }
}
