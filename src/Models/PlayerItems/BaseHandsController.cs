/*
 * Base for the hands rig that holds an item. Initialize must run first: it fetches the Animator
 * and lets subclasses fill Animations, a map from animation type to Animator trigger name.
 * SetAnimation plays those triggers, and ClearHands destroys the object that item controllers
 * store in InstantiatedWeapon.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Controllers;

namespace Assets.Scripts.Models.PlayerItems {
    public class BaseHandsController : MonoBehaviour {

        public GameObject WeaponPlacer;

        public GameObject InstantiatedWeapon {
            get; set;
        }

        protected Animator HandsAnimator;

        protected Dictionary<HandsAnimationType, string> Animations;

        public void Initialize() {
            HandsAnimator = GetComponent<Animator>();
            Animations = new Dictionary<HandsAnimationType, string>();
            InitAnimations();
        }

        protected virtual void InitAnimations() {

        }

        /// <summary>
        /// Types with no entry are ignored. Every mapped trigger is reset first, so a trigger set
        /// earlier and not yet used cannot fire after the new one.
        /// </summary>
        public void SetAnimation(HandsAnimationType animationType) {
            if (Animations.ContainsKey(animationType)) {
                foreach (var anim in Animations.Values) {
                    HandsAnimator.ResetTrigger(anim);
                }
                HandsAnimator.SetTrigger(Animations[animationType]);
            }
        }

        /// <summary>
        /// The property keeps its reference. Unity destroys the object at the end of the frame, and
        /// after that its overloaded null check reports it as null.
        /// </summary>
        public void ClearHands() {
            if (InstantiatedWeapon != null) {
                Destroy(InstantiatedWeapon);
            }
        }

    }
}
