namespace Assets.Scripts.Models.SaveModels
{
    /// <summary>
    /// Saved player inventory, slot by slot; an empty slot is null.
    /// </summary>
    public class InventorySaveModel
    {
        public ItemSaveModel[] ItemsInSlots;
        public ItemSaveModel[] ItemsInQuickSlots;
        public ItemSaveModel[] ItemsInEquipSlots;
    }
}
