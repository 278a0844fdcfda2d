using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.SaveModels;

namespace Assets.Scripts.Models.FactoryManager
{
    /// <summary>
    /// Makes item stacks from the pool's definitions: new ones in full condition (a can with a
    /// liquid type comes full), or saved ones as they were.
    /// </summary>
    public static class ItemHolderFactory
    {
        public static ItemHolder GetItem(string name)
        {
            return GetItem(name, 1);
        }

        public static ItemHolder GetItem(string name, int amount)
        {
            ItemBase item = ItemBasePool.GetItem(name);
            var holder = new ItemHolder(item, amount, (int)item.MaxConditionPoints);
            var can = item as ItemFluidCan;
            if (can != null && !string.IsNullOrEmpty(can.LiquidType))
            {
                holder.FluidAmount = can.CanVolume;
            }
            return holder;
        }

        public static ItemHolder GetItem(ItemSaveModel saveModel)
        {
            return new ItemHolder(ItemBasePool.GetItem(saveModel.Name), saveModel.Amount, saveModel.Condition)
            {
                FluidAmount = saveModel.FluidAmount,
                AmmoAmount = saveModel.AmmoAmount
            };
        }
    }
}
