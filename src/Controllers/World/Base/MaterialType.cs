namespace Assets.Scripts.Controllers.World.Base
{
    /// <summary>
    /// What a hit object is made of; picks the tool's hit sound.
    /// </summary>
    public enum MaterialType
    {
        None,
        Wood,
        Stone,
        Meat
    }
}
