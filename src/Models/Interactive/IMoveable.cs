namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// A placed object the player can carry (hold the use button) and place again.
    /// </summary>
    public interface IMoveable
    {
        bool Grab(PlayerViewController player);

        void Place();
    }
}
