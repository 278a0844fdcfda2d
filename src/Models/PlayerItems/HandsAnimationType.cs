namespace Assets.Scripts.Models.PlayerItems
{
    /// <summary>
    /// What a hands rig is asked to play; each rig maps the types it has to its own trigger names.
    /// </summary>
    public enum HandsAnimationType
    {
        Idle,
        Attack,
        Reload,
        Show,
        Run,
        Custom
    }
}
