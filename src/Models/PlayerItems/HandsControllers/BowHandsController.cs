/*
 * Maps the bow's Idle, Attack, Show and Run requests to its Animator triggers. Attack plays
 * "Shot". Any other type, such as Reload, has no entry, so SetAnimation ignores it.
 */
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers
{
    public class BowHandsController : BaseHandsController {

        public GameObject ArrowObject;

        protected override void InitAnimations() {
            base.InitAnimations();
            Animations[HandsAnimationType.Idle] = "BaseIdle";
            Animations[HandsAnimationType.Attack] = "Shot";
            Animations[HandsAnimationType.Show] = "Show";
            Animations[HandsAnimationType.Run] = "Run";
        }
    }
}
