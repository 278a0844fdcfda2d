namespace Assets.Scripts.Models.PlayerItems
{
    /// <summary>
    /// State of the item the equipment controller holds; it starts with nothing selected.
    /// </summary>
    public enum SelectedItemState
    {
        None
    }
}
