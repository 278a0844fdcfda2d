/*
 * Maps Idle, Attack and Run to Animator triggers for melee weapons. Show and Reload requests find
 * no entry and do nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers
{
    public class MeleeHandsController : BaseHandsController {

        protected override void InitAnimations() {
            base.InitAnimations();
            Animations[HandsAnimationType.Idle] = "BaseIdle";
            Animations[HandsAnimationType.Attack] = "Attack";
            Animations[HandsAnimationType.Run] = "Run";
        }
    }
}
