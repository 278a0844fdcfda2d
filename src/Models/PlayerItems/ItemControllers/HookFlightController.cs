/*
 * Tracks a thrown hook and drags what it catches. The state starts as InHand. While the state is
 * FlyForward, touching a water volume trigger switches it to EndPoint. In EndPoint or GoBackward,
 * each swimming item the hook touches is locked and added to HookedItems once. Every frame, Update
 * moves each hooked item by the hook's movement since the previous frame, so caught items follow
 * the hook as it is pulled back. Other code moves the hook and sets the other states through
 * SetHookState.
 */
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.World;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers {
    public class HookFlightController : MonoBehaviour {

        public HookState HookState { get; private set; }

        private Vector3 _prevPos;

        public List<SwimmingItemController> HookedItems = new List<SwimmingItemController>();

        private void Start() {
            HookState = HookState.InHand;
        }

        /// <summary>
        /// The state check runs before the item check, so a collider met while landing can be
        /// caught in the same call.
        /// </summary>
        private void OnTriggerEnter(Collider other) {
            if (HookState == HookState.FlyForward && other.GetComponent<WaterVolumeController>() != null) {
                SetHookState(HookState.EndPoint);
            }
            if (HookState == HookState.EndPoint || HookState == HookState.GoBackward) {
                var swimmingItem = other.GetComponent<SwimmingItemController>();
                if (swimmingItem != null && !HookedItems.Contains(swimmingItem)) {
                    // Locked items are kept in the list, each once, until it is cleared.
                    swimmingItem.IsLocked = true;
                    HookedItems.Add(swimmingItem);
                }
            }
        }

        /// <summary>
        /// Only empties the list. Items keep the IsLocked flag that this class set.
        /// </summary>
        public void ClearItems() {
            HookedItems.Clear();
        }

        /// <summary>
        /// Entering EndPoint records the current position, so the first drag after landing starts
        /// from zero instead of the whole flight distance.
        /// </summary>
        public void SetHookState(HookState newHookState) {
            HookState = newHookState;
            if (HookState == HookState.EndPoint) {
                _prevPos = transform.position;
            }
        }

        /// <summary>
        /// Example: if the hook moves from (0,0,0) to (0,0,-1) between frames, each hooked item
        /// shifts by (0,0,-1). The reference position is only refreshed in EndPoint and GoBackward.
        /// </summary>
        private void Update() {
            if (HookedItems.Count > 0) {
                Vector3 diff = transform.position - _prevPos;
                foreach (var hookedItem in HookedItems) {
                    hookedItem.transform.position = hookedItem.transform.position + diff;
                }
            }
            if (HookState == HookState.EndPoint || HookState == HookState.GoBackward) {
                _prevPos = transform.position;
            }
        }
    }
}
