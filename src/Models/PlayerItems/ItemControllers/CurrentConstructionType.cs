namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    /// <summary>
    /// What the building hammer builds next; Repair builds nothing.
    /// </summary>
    public enum CurrentConstructionType
    {
        Repair,
        ItemCatcher,
        Foundation,
        Floor,
        Wall,
        WallWindow,
        Stairs,
        Pillar
    }
}
