namespace Assets.Scripts.Controllers.CraftResources
{
    /// <summary>
    /// Cycle of a raft device: idle, working on its task, result waiting to be taken.
    /// </summary>
    public enum InteractiveItemState
    {
        ReadyToStart,
        Working,
        Finished
    }
}
