/*
 * Maps rifle requests to triggers. Attack plays "ShotSingle", and Reload has its own trigger. Show
 * has no entry and is ignored.
 */
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers
{
    public class RifleHandsController : BaseHandsController {
        protected override void InitAnimations() {
            base.InitAnimations();
            Animations[HandsAnimationType.Idle] = "BaseIdle";
            Animations[HandsAnimationType.Attack] = "ShotSingle";
            Animations[HandsAnimationType.Reload] = "Reload";
            Animations[HandsAnimationType.Run] = "Run";
        }
    }
}
