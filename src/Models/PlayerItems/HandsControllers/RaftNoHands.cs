/*
 * Hands rig with no animation entries. It exposes inspector references, and
 * ConstructionItemController plays the "build" clip on WeaponAnimation after it places a part.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers {
    public class RaftNoHands : BaseHandsController {

        public GameObject Weapon;
        public GameObject WeaponEndPoint;
        public Animation WeaponAnimation;
        public Material CustomMaterial;
    }
}
