namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    /// <summary>
    /// The hook's flight cycle: held, thrown, stopped at its end point, reeled back.
    /// </summary>
    public enum HookState
    {
        InHand,
        FlyForward,
        EndPoint,
        GoBackward
    }
}
