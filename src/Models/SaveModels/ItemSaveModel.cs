namespace Assets.Scripts.Models.SaveModels
{
    /// <summary>
    /// Saved state of one item stack; Name is the item's first name.
    /// </summary>
    public class ItemSaveModel
    {
        public string Name;
        public int Amount;
        public int Condition;
        public float FluidAmount;
        public int AmmoAmount;
    }
}
