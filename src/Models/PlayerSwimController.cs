/*
 * Each frame after Initialize, casts a ray 8 units straight down from the player camera. The
 * movement controller enters water mode when the first collider hit has a WaterVolumeController
 * and leaves it when the hit is any other collider. When nothing is hit within range, the mode
 * keeps its last value. The ray is drawn and the hit object's name is logged every frame.
 */
using Assets.Scripts.Controllers.World;
using UnityEngine;

namespace Assets.Scripts.Models 
{
    public class PlayerSwimController : MonoBehaviour
    {
        private PlayerViewController _pvc;

        private bool _initialized;

        public void Initialize(PlayerViewController pvc) 
        {
            _pvc = pvc;
            _initialized = true;
        }

        private void Update() 
        {
            if (!_initialized)
            {
                return;
            }

            Ray ray = new Ray(_pvc.PlayerCamera.transform.position, Vector3.down);
            Debug.DrawRay(_pvc.PlayerCamera.transform.position, Vector3.down, Color.magenta, 0.5f);

            RaycastHit rayHit;

            if (Physics.Raycast(ray, out rayHit, 8))
            {
                Debug.LogWarning(rayHit.collider.gameObject.name);

                WaterVolumeController water = rayHit.collider.gameObject.GetComponent<WaterVolumeController>();

                if (water != null)
                {
                    _pvc.MoveController.InWaterMode = true;
                }
                else
                {
                    _pvc.MoveController.InWaterMode = false;
                }
            }
        }
	}
}
