/*
 * Adds a timed work cycle to interactive raft items. Use starts the cycle from ReadyToStart when
 * CanStart allows it, OnUpdate counts time up to MaxWorkTime and then marks the item Finished, and
 * a later Use collects the result through UseOnFinished. Subclasses fill in the hooks and set
 * MaxWorkTime.
 */
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class RaftInteractiveInTimeItemController : RaftInteractiveItemController
    {
        protected float CurrentWorkTime;
        protected float MaxWorkTime;
        /// <summary>
        /// Fraction CurrentWorkTime/MaxWorkTime, updated only while the work is still below
        /// MaxWorkTime.
        /// </summary>
        protected float ProgressAmount;

        protected virtual void OnStartProcess()
        {
            
        }

        protected virtual void OnFinishProcess()
        {
            
        }

        protected virtual void UseOnFinished()
        {
            
        }

        public override void Use(PlayerViewController player)
        {
            base.Use(player);

            if (this.ItemState == InteractiveItemState.ReadyToStart)
            {
                if (this.CanStart())
                {
                    // The timer restarts here, and OnStartProcess then picks MaxWorkTime for the
                    // new cycle.
                    this.CurrentWorkTime = 0;
                    this.OnStartProcess();

                    this.ItemState = InteractiveItemState.Working;
                }
                
            }
            else if (this.ItemState == InteractiveItemState.Finished)
            {
                this.UseOnFinished();
            }
        }

        protected virtual bool CanStart()
        {
            return true;
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (this.ItemState == InteractiveItemState.Working)
            {
                if (this.CurrentWorkTime < this.MaxWorkTime)
                {
                    this.CurrentWorkTime += deltaTime;
                    this.ProgressAmount = this.CurrentWorkTime/this.MaxWorkTime;
                }
                else
                {
                    // Finishing takes one extra frame after the time is reached. The timer is
                    // reset, so GetProgressAmount overrides report 1 from the Finished state
                    // instead.
                    this.CurrentWorkTime = 0;
                    this.ItemState = InteractiveItemState.Finished;
                    this.OnFinishProcess();
                }
            }
        }
    }
}
