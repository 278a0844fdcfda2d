using Assets.Scripts.Controllers.World;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    /// <summary>
    /// Sits on a placement template held at the player's carry point. Each frame the template drops
    /// onto the first surface below the carry point, or hangs at the carry point when there is
    /// none within reach or only water. It is ready for placing only while it stands on a surface.
    /// </summary>
    public class GroundPlacementItemController : MonoBehaviour
    {
        private const float GROUND_SEARCH_DISTANCE = 5f;

        protected PlayerViewController Player;

        public bool IsReady { get; private set; }

        public void Init(PlayerViewController player)
        {
            Player = player;
            // The template must not catch the ground ray, nor the player's other rays.
            foreach (var templateCollider in GetComponentsInChildren<Collider>())
            {
                templateCollider.enabled = false;
            }
        }

        private void LateUpdate()
        {
            Vector3 carryPosition = Player.CarryObjectPoint.transform.position;
            RaycastHit hit;
            Ray groundRay = new Ray(carryPosition, Vector3.down);
            IsReady = Player.RaycastIgnorePlayer(groundRay, out hit, GROUND_SEARCH_DISTANCE)
                && hit.collider.GetComponent<WaterVolumeController>() == null;
            transform.position = IsReady ? hit.point : carryPosition;
        }
    }
}
