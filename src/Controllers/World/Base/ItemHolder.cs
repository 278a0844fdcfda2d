using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.SaveModels;

namespace Assets.Scripts.Controllers.World.Base
{
    /// <summary>
    /// A stack of one item as it lies in a slot or in the world: the shared definition plus the
    /// state of this stack (amount, condition, fluid in a can, rounds in a magazine).
    /// </summary>
    public class ItemHolder
    {
        public ItemBase Item;
        public int Amount;
        public int Condition;
        public float FluidAmount;
        public int AmmoAmount;

        public ItemHolder(ItemBase item, int amount, int condition)
        {
            Item = item;
            Amount = amount;
            Condition = condition;
        }

        public ItemSaveModel GetModel()
        {
            return new ItemSaveModel
            {
                Name = Item.Names[0],
                Amount = Amount,
                Condition = Condition,
                FluidAmount = FluidAmount,
                AmmoAmount = AmmoAmount
            };
        }
    }
}
