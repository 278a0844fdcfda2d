using Assets.Scripts.Controllers.ZoneSystem.ZoneApi;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.ZoneSystem
{
    /// <summary>
    /// A creature's habitat: the round area of Radius around this object, with the Waypoints its
    /// creatures walk between. They track the player (ZoneApi.State is TrackPlayer) only while the
    /// player is inside it.
    /// </summary>
    public class NavZone : MonoBehaviour
    {
        public float Radius = 30;
        public Transform[] Waypoints;
        public NavZoneApi ZoneApi = new NavZoneApi();

        private PlayerViewController _player;

        private void Update()
        {
            if (_player == null)
                _player = FindObjectOfType<PlayerViewController>();
            var playerInside = _player != null &&
                               (_player.transform.position - transform.position).sqrMagnitude < Radius * Radius;
            ZoneApi.State = playerInside ? NavZoneApiState.TrackPlayer : NavZoneApiState.None;
        }

        public Vector3 GetRandomPoint()
        {
            return Waypoints[Random.Range(0, Waypoints.Length)].position;
        }
    }
}
