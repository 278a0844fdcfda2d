using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// A workbench speeds up crafting: it tells the player when the player comes within Radius and
    /// when the player leaves.
    /// </summary>
    public class WorkbenchController : MonoBehaviour
    {
        public float Radius = 3f;

        private PlayerViewController _player;
        private bool _playerNear;

        private void Update()
        {
            if (_player == null)
                _player = FindObjectOfType<PlayerViewController>();
            if (_player == null || !_player.Initialized || _player.IsDead)
                return;

            var near = (_player.CachedTransform.position - transform.position).sqrMagnitude < Radius * Radius;
            if (near == _playerNear)
                return;

            _playerNear = near;
            if (near)
                _player.SetWorkbench(this);
            else
                _player.UnsetWorkbench(this);
        }

        private void OnDestroy()
        {
            if (_playerNear && _player != null)
                _player.UnsetWorkbench(this);
        }
    }
}
