/*
 * Maps rod requests to triggers. Attack plays "Pull", and the Custom type plays "FishBite". Reload
 * has no entry and is ignored.
 */
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers
{
    public class RodHandsController : BaseHandsController {

        public GameObject RodObject;

        protected override void InitAnimations() {
            base.InitAnimations();
            Animations[HandsAnimationType.Idle] = "BaseIdle";
            Animations[HandsAnimationType.Attack] = "Pull";
            Animations[HandsAnimationType.Show] = "Show";
            Animations[HandsAnimationType.Run] = "Run";
            Animations[HandsAnimationType.Custom] = "FishBite";
        }
    }
}
