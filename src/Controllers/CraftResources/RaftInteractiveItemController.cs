/*
 * Base class for interactive raft items. Awake puts the item in ReadyToStart and calls the
 * OnCreateItem hook, Update forwards Time.deltaTime to OnUpdate, and Use records the player for
 * subclasses that touch the inventory.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveItemController : MonoBehaviour
    {
        protected InteractiveItemState ItemState;
        protected PlayerViewController Player;

        private void Awake()
        {
            this.ItemState = InteractiveItemState.ReadyToStart;
            this.OnCreateItem();
        }

        protected virtual void OnCreateItem()
        {
            
        }

        public virtual float GetProgressAmount()
        {
            // Default of -1, outside the 0 to 1 range that the timed subclasses report.
            return -1f;
        }

        public virtual void SetProgressAmount(float amount)
        {
            
        }

        public virtual void Use(PlayerViewController player)
        {
            this.Player = player;
        }

        public virtual void OnHit(PlayerViewController player)
        {
            
        }

        private void Update()
        {
            this.OnUpdate(Time.deltaTime);
        }

        protected virtual void OnUpdate(float deltaTime)
        {
        }
    }
}
