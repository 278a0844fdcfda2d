using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// A placed storage box: using it opens its inventory in the inventory panel's box panel;
    /// holding use carries it at the player's CarryObjectPoint until it is placed where the player
    /// looks.
    /// </summary>
    public class InventoryBox : MonoBehaviour, IBaseInteractive, IMoveable
    {
        private const float PLACE_DISTANCE = 5f;

        public string Name;
        public int SlotsCount = 15;

        public int GlobalId { get; set; }

        public GameObject MainGameObject
        {
            get { return gameObject; }
        }

        public InventoryBase Inventory { get; private set; }

        private PlayerViewController _carrier;
        private Transform _placedParent;

        private void Awake()
        {
            Inventory = new InventoryBase();
            Inventory.Init(SlotsCount);
        }

        public bool Use(PlayerViewController player)
        {
            var panel = player.Interface.InventoryPanel;
            panel.Show(new Dictionary<string, object>
            {
                {"inventory_box_panel", true},
                {"inventory_box_data", Inventory}
            });
            panel.Refresh();
            return true;
        }

        /// <summary>
        /// The box's collider is off while carried, so it neither blocks the player nor the ray
        /// that places it.
        /// </summary>
        public bool Grab(PlayerViewController player)
        {
            _carrier = player;
            _placedParent = transform.parent;
            GetComponent<Collider>().enabled = false;

            transform.parent = player.CarryObjectPoint.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            return true;
        }

        /// <summary>
        /// Stands upright on what the crosshair points at within reach, or on what lies under the
        /// carry point; water is no ground. With no ground, it stays where it is carried.
        /// </summary>
        public void Place()
        {
            var collider = GetComponent<Collider>();
            var ray = _carrier.PlayerCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            var onGround = FindGround(ray, out hit) || FindGround(new Ray(transform.position, Vector3.down), out hit);

            transform.parent = _placedParent;
            transform.rotation = Quaternion.Euler(0, _carrier.CachedTransform.eulerAngles.y, 0);
            collider.enabled = true;
            if (onGround)
                transform.position = hit.point + Vector3.up * (transform.position.y - collider.bounds.min.y);
            _carrier = null;
        }

        private bool FindGround(Ray ray, out RaycastHit hit)
        {
            return _carrier.RaycastIgnorePlayer(ray, out hit, PLACE_DISTANCE)
                && hit.collider.GetComponent<WaterVolumeController>() == null;
        }
    }
}
