using System;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.CraftModels
{
    /// <summary>
    /// The craft in progress: ItemAmount pieces of Item, each taking the item's CraftTime seconds,
    /// sped up by SpeedCoeff.
    /// </summary>
    public class CurrentCraft
    {
        public ItemBase Item { get; private set; }
        public int ItemAmount { get; private set; }
        public float SpeedCoeff = 1f;

        // Seconds of craft work done so far, speed included.
        private float _workDone;

        public void SetData(string itemName, int amount)
        {
            Item = ItemBasePool.GetItem(itemName);
            ItemAmount = amount;
        }

        /// <summary>
        /// Resumes a craft started at startTime, counting the time since then at speedCoeff.
        /// </summary>
        public void SetStartTime(DateTime startTime, float speedCoeff)
        {
            SpeedCoeff = speedCoeff;
            _workDone = (float)DateTime.Now.Subtract(startTime).TotalSeconds * speedCoeff;
        }

        public void Update(float deltaTime)
        {
            _workDone += deltaTime * SpeedCoeff;
        }

        /// <summary>
        /// 0 at the start, 1 or more when every piece is done.
        /// </summary>
        public float GetTotalProgress()
        {
            return _workDone / (Item.CraftTime * ItemAmount);
        }
    }
}
