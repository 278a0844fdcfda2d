/*
 * Drifts a floating item across the scene once Initialize has been called, unless IsLocked is set.
 * Destroys the item after it has travelled more than 10000 units.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class SwimmingItemController : MonoBehaviour
    {
        private Transform _cachedTransform;

        /// <summary>
        /// Not normalized: its length is about 0.707, so at speed 2 the item moves about 1.41 units
        /// per second.
        /// </summary>
        private Vector3 _swimDirection = new Vector3(-0.5f, 0, 0.5f);

        private float _swimSpeed = 2f;

        private float _totalPath = 0;

        public bool Initialized;

        public SwimmingItemType ItemType;

        public bool IsLocked { get; set; }

        public void Initialize()
        {
            this._cachedTransform = this.transform;
            this.Initialized = true;
        }
        
        void Update()
        {
            if (this.Initialized)
            {
                if (!this.IsLocked)
                {
                    Vector3 currentPosition = this._cachedTransform.position;
                    Vector3 deltaSwimmingPos = this._swimDirection*this._swimSpeed*Time.deltaTime;


                    this._totalPath += deltaSwimmingPos.magnitude;

                    currentPosition += deltaSwimmingPos;
                    this._cachedTransform.position = currentPosition;
                }

                // Checked even while the item is locked, but the path grows only while it moves;
                // at 1.41 units per second the limit takes about 7070 seconds.
                if (this._totalPath > 10000)
                {
                    this.DestroyItem();
                }
            }
        }

        public void DestroyItem()
        {
            this.Initialized = false;
            Destroy(this.gameObject);
        }
    }

}
