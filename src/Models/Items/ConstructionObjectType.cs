namespace Assets.Scripts.Models.Items
{
    /// <summary>
    /// Kind of a construction piece, matched against the types a part placer accepts.
    /// </summary>
    public enum ConstructionObjectType
    {
        Foundation,
        Floor,
        Wall,
        WallWindow,
        Stairs,
        Pillar,
        ItemCatcher
    }
}
