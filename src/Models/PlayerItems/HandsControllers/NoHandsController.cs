/*
 * Adds no animation entries, so Animations stays empty and every SetAnimation call does nothing.
 */
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.HandsControllers {
    public class NoHandsController : BaseHandsController {

    }
}
