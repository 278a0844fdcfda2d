using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// A set of item slots; an empty slot is null. Items of one name stack up to the item's
    /// MaxInSlot, a non-stackable item takes a slot per piece.
    /// </summary>
    public class InventoryBase
    {
        public ItemHolder[] Slots;
        public bool NeedsRefresh;

        public int MaxSlotsAmount
        {
            get { return Slots.Length; }
        }

        public void Init(int maxSlotsAmount)
        {
            Slots = new ItemHolder[maxSlotsAmount];
        }

        /// <summary>
        /// The slot arrays that hold items, searched in this order.
        /// </summary>
        protected virtual ItemHolder[][] Containers
        {
            get { return new[] { Slots }; }
        }

        protected virtual void OnChanged()
        {
            NeedsRefresh = true;
        }

        private static int SlotCapacity(ItemBase item)
        {
            return item.IsStackable ? Math.Max(1, item.MaxInSlot) : 1;
        }

        private static bool IsSameItem(ItemHolder holder, ItemBase item)
        {
            return holder != null && holder.Item.Names.Contains(item.Names[0]);
        }

        /// <summary>
        /// Tops up stacks of the same item first, then fills empty slots (the holder itself goes
        /// into the last one). False when not all fits; the holder then keeps what is left.
        /// </summary>
        public bool Add(ItemHolder itemHolder)
        {
            ItemBase item = itemHolder.Item;
            int capacity = SlotCapacity(item);
            bool changed = false;

            if (item.IsStackable)
            {
                foreach (ItemHolder[] slots in Containers)
                {
                    foreach (ItemHolder holder in slots)
                    {
                        if (itemHolder.Amount > 0 && holder != itemHolder && IsSameItem(holder, item) && holder.Amount < capacity)
                        {
                            int moved = Math.Min(capacity - holder.Amount, itemHolder.Amount);
                            holder.Amount += moved;
                            itemHolder.Amount -= moved;
                            changed = true;
                        }
                    }
                }
            }

            foreach (ItemHolder[] slots in Containers)
            {
                for (int i = 0; i < slots.Length && itemHolder.Amount > 0; i++)
                {
                    if (slots[i] == null)
                    {
                        if (itemHolder.Amount <= capacity)
                        {
                            slots[i] = itemHolder;
                            OnChanged();
                            return true;
                        }
                        slots[i] = new ItemHolder(item, capacity, itemHolder.Condition);
                        itemHolder.Amount -= capacity;
                        changed = true;
                    }
                }
            }

            if (changed)
            {
                OnChanged();
            }
            return itemHolder.Amount == 0;
        }

        /// <summary>
        /// Adds amount of the item as Add does; returns how many did not fit.
        /// </summary>
        public int AddItemsPack(ItemBase item, int amount)
        {
            var itemHolder = new ItemHolder(item, amount, (int)item.MaxConditionPoints);
            return Add(itemHolder) ? 0 : itemHolder.Amount;
        }

        /// <summary>
        /// Takes this very holder out of its slot.
        /// </summary>
        public void Remove(ItemHolder itemHolder)
        {
            foreach (ItemHolder[] slots in Containers)
            {
                int index = Array.IndexOf(slots, itemHolder);
                if (index >= 0)
                {
                    slots[index] = null;
                    OnChanged();
                    return;
                }
            }
        }

        public int GetAmountResourceByName(string name)
        {
            int amount = 0;
            foreach (ItemHolder[] slots in Containers)
            {
                foreach (ItemHolder holder in slots)
                {
                    if (holder != null && holder.Item.Names.Contains(name))
                    {
                        amount += holder.Amount;
                    }
                }
            }
            return amount;
        }

        /// <summary>
        /// Takes up to amount items of that name, slot by slot; emptied slots are cleared.
        /// </summary>
        public void RemoveAmountResourceByName(string name, int amount)
        {
            foreach (ItemHolder[] slots in Containers)
            {
                for (int i = 0; i < slots.Length && amount > 0; i++)
                {
                    if (slots[i] != null && slots[i].Item.Names.Contains(name))
                    {
                        int taken = Math.Min(slots[i].Amount, amount);
                        slots[i].Amount -= taken;
                        amount -= taken;
                        if (slots[i].Amount == 0)
                        {
                            slots[i] = null;
                        }
                        OnChanged();
                    }
                }
            }
        }

        public void RemoveAmountResource(ItemBase item, int amount)
        {
            RemoveAmountResourceByName(item.Names[0], amount);
        }

        /// <summary>
        /// Whether all the given amounts fit at once, into free room of stacks of the same item
        /// and into empty slots.
        /// </summary>
        public bool IsEnoughPlaceForItems(Dictionary<ItemBase, int> items)
        {
            int freeSlots = 0;
            foreach (ItemHolder[] slots in Containers)
            {
                freeSlots += Array.FindAll(slots, holder => holder == null).Length;
            }

            foreach (KeyValuePair<ItemBase, int> pair in items)
            {
                int capacity = SlotCapacity(pair.Key);
                int amount = pair.Value;
                if (pair.Key.IsStackable)
                {
                    foreach (ItemHolder[] slots in Containers)
                    {
                        foreach (ItemHolder holder in slots)
                        {
                            if (IsSameItem(holder, pair.Key) && holder.Amount < capacity)
                            {
                                amount -= capacity - holder.Amount;
                            }
                        }
                    }
                }
                if (amount > 0)
                {
                    freeSlots -= (amount + capacity - 1) / capacity;
                }
            }
            return freeSlots >= 0;
        }
    }
}
