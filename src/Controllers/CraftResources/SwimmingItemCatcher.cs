/*
 * Trigger that stops any drifting item entering it by setting the item's IsLocked flag, after
 * which SwimmingItemController no longer moves it.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class SwimmingItemCatcher : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            SwimmingItemController item = other.GetComponent<SwimmingItemController>();
            if (item != null)
            {
                item.IsLocked = true;
            }
        }
    }

}
