using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// Put on an auxiliary collider of an interactive object: points to the object to use.
    /// </summary>
    public class BaseInteractiveReference : MonoBehaviour
    {
        public MonoBehaviour InteractiveObject;

        public IBaseInteractive GetInteractive()
        {
            return InteractiveObject.GetComponent<IBaseInteractive>();
        }
    }
}
