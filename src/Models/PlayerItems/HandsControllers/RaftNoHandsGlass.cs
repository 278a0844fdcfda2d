/*
 * Hands rig with no animation entries. It only holds inspector references to three glass objects:
 * empty, salt water and clean water.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers {
    public class RaftNoHandsGlass : BaseHandsController {

        public GameObject GlassEmpty;

        public GameObject GlassSaltWater;

        public GameObject GlassCleanWater;

    }
}
