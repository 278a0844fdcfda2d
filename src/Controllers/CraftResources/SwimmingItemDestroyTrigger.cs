/*
 * Trigger that destroys any drifting item entering it through DestroyItem, which also clears
 * Initialized so Update stops before removal.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class SwimmingItemDestroyTrigger : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            SwimmingItemController item = other.gameObject.GetComponent<SwimmingItemController>();
            if (item != null)
            {
                item.DestroyItem();
            }
        }
    }

}
