/*
 * Switches a light on and off with each use and keeps ItemState in step: ReadyToStart means off
 * and Working means on.
 */
using UnityEngine;

using Assets.Scripts.Models;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveLight : RaftInteractiveItemController
    {
        public Light LightObject;

        protected override void OnCreateItem()
        {
            base.OnCreateItem();
            this.LightObject.enabled = false;
            this.ItemState = InteractiveItemState.ReadyToStart;
        }

        /// <summary>
        /// Does not call the base Use, so Player is not recorded; the toggle does not read it.
        /// </summary>
        public override void Use(PlayerViewController player)
        {
            if (this.ItemState == InteractiveItemState.ReadyToStart)
            {
                this.ItemState = InteractiveItemState.Working;
                this.LightObject.enabled = true;
            }
            else if (this.ItemState == InteractiveItemState.Working)
            {
                this.ItemState = InteractiveItemState.ReadyToStart;
                this.LightObject.enabled = false;
            }
        }
    }
}
