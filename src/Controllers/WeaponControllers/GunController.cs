using System.Collections;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.WeaponControllers
{
    /// <summary>
    /// Sits on a gun prefab: shows the muzzle flash for a moment after each shot and times the
    /// reload, after which the player's equipment moves the ammo.
    /// </summary>
    public class GunController : MonoBehaviour
    {
        public GameObject ShotEffect;
        public float ShotEffectTime = 0.05f;

        private PlayerViewController _player;
        private float _shotEffectTimer;
        private bool _reloading;

        public void Initialize(PlayerViewController player)
        {
            _player = player;
            ShotEffect.SetActive(false);
        }

        public void MakeShotEffect()
        {
            ShotEffect.SetActive(true);
            _shotEffectTimer = ShotEffectTime;
        }

        /// <summary>
        /// A reload asked for while one is running is ignored. Switching weapons destroys the gun
        /// and with it the pending reload.
        /// </summary>
        public void ReloadWeapon(float seconds)
        {
            if (!_reloading)
            {
                StartCoroutine(Reload(seconds));
            }
        }

        private IEnumerator Reload(float seconds)
        {
            _reloading = true;
            yield return new WaitForSeconds(seconds);
            _reloading = false;
            _player.PlayerEquipmentController.ReloadFinished();
        }

        private void Update()
        {
            if (_shotEffectTimer > 0)
            {
                _shotEffectTimer -= Time.deltaTime;
                if (_shotEffectTimer <= 0)
                {
                    ShotEffect.SetActive(false);
                }
            }
        }
    }
}
