/*
 * Adds quick and equipment slots to the base slot set. Init must run first: it makes 15 main, 5
 * quick and 4 equipment slots, all empty. Each change reported through OnChanged sets both refresh
 * flags, and GetModel copies the three arrays into a save model.
 */
using System;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.SaveModels;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// The player's inventory: 15 slots and 5 quick slots that both hold items, and 4 equipment
    /// slots (head, body, legs, feet) for worn items.
    /// </summary>
    public class Inventory : InventoryBase
    {
        public const int SLOTS_AMOUNT = 15;
        public const int QUICK_SLOTS_AMOUNT = 5;
        public const int EQUIPMENT_SLOTS_AMOUNT = 4;

        public ItemHolder[] QuickSlots;
        public ItemHolder[] EquipmentSlots;
        public bool PlayerInventory;
        public bool NeedsRefreshQuickSlots;

        public void Init()
        {
            Init(SLOTS_AMOUNT);
            QuickSlots = new ItemHolder[QUICK_SLOTS_AMOUNT];
            EquipmentSlots = new ItemHolder[EQUIPMENT_SLOTS_AMOUNT];
        }

        /// <summary>
        /// Main slots come before quick slots, so Add fills them first. Equipment slots are not
        /// listed, so Add, Remove and the name counts never touch them.
        /// </summary>
        protected override ItemHolder[][] Containers
        {
            get { return new[] { Slots, QuickSlots }; }
        }

        protected override void OnChanged()
        {
            base.OnChanged();
            // Set as well as the base NeedsRefresh flag.
            NeedsRefreshQuickSlots = true;
        }

        public void SetEquipmentSlotItem(int index, ItemHolder itemHolder)
        {
            // Valid indexes are 0 to 3; null empties the slot.
            EquipmentSlots[index] = itemHolder;
            OnChanged();
        }

        public InventorySaveModel GetModel()
        {
            // Empty slots are saved as null, which keeps each array's length and slot positions.
            Func<ItemHolder[], ItemSaveModel[]> save = slots => Array.ConvertAll(slots, holder => holder == null ? null : holder.GetModel());
            return new InventorySaveModel
            {
                ItemsInSlots = save(Slots),
                ItemsInQuickSlots = save(QuickSlots),
                ItemsInEquipSlots = save(EquipmentSlots)
            };
        }
    }
}
