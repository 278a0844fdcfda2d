/*
 * Drives firearms. On selection it reads the item as an ItemFirearm, spawns its in-hand prefab at
 * the rig's WeaponPlacer, plays Idle and initializes the prefab's GunController with the player.
 * It also looks up the ammo item and reports the ammo state. OnAmmoChange is called, when set,
 * with the weapon, the rounds loaded in the held item, the rounds in the inventory and the ammo
 * item. The hook is called after selection, after each shot and after a reload.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Controllers.WeaponControllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class FireWeaponController : BaseItemController {

        protected ItemFirearm WeaponItem;

        protected ItemAmmo AmmoItem;

        protected GunController GunController;

        protected override void OnControllerEnable() {
            base.OnControllerEnable();
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(MainHudMode.Weapon);
        }

        /// <summary>
        /// SelectedItem is read here because ItemWasSelected sets it before calling this hook.
        /// </summary>
        protected override void OnItemWasSelected(ItemHolder itemHolder) {
            WeaponItem = SelectedItem.Item as ItemFirearm;
            HandsController.InstantiatedWeapon = GameResourcesManager.InstantiateFromReferenceScaleSaving(WeaponItem.InHandPrefab, HandsController.WeaponPlacer);

            HandsController.SetAnimation(HandsAnimationType.Idle);

            GunController = HandsController.InstantiatedWeapon.GetComponent<GunController>();
            GunController.Initialize(Player);

            AmmoItem = FactoryManager.ItemBasePool.GetItem(WeaponItem.Ammo) as ItemAmmo;
            if (Player.PlayerEquipmentController.OnAmmoChange != null) {
                Player.PlayerEquipmentController.OnAmmoChange(WeaponItem, SelectedItem.AmmoAmount, Player.Inventory.GetAmountResourceByName(WeaponItem.Ammo), AmmoItem);
            }
        }

        /// <summary>
        /// Moves as many rounds as fit from the inventory into the held item. Example: MaxAmmo 10
        /// with 3 loaded needs 7. With 20 in the inventory, 7 are moved, leaving 10 loaded and 13
        /// in the inventory. With only 4 in the inventory, all 4 are moved, leaving 7 loaded. A
        /// full magazine or an empty inventory changes nothing.
        /// </summary>
        public override void ReloadFinished() {
            base.ReloadFinished();
            int needToReload = WeaponItem.MaxAmmo - SelectedItem.AmmoAmount;
            if (needToReload == 0) {
                return;
            }
            int amount = Player.Inventory.GetAmountResourceByName(WeaponItem.Ammo);
            if (amount == 0) {
                return;
            }
            if (needToReload < amount) {
                SelectedItem.AmmoAmount += needToReload;
                Player.Inventory.RemoveAmountResourceByName(WeaponItem.Ammo, needToReload);
            } else {
                SelectedItem.AmmoAmount += amount;
                Player.Inventory.RemoveAmountResourceByName(WeaponItem.Ammo, amount);
            }

            if (Player.PlayerEquipmentController.OnAmmoChange != null) {
                Player.PlayerEquipmentController.OnAmmoChange(WeaponItem, SelectedItem.AmmoAmount, Player.Inventory.GetAmountResourceByName(WeaponItem.Ammo), AmmoItem);
            }

            // The inventory is only flagged for refresh, while the quickslots are refreshed at
            // once.
            Player.Inventory.NeedsRefresh = true;
            Player.Interface.QuickslotsPanel.Refresh();

        }

        /// <summary>
        /// An empty magazine only plays the empty sound. Otherwise the shot plays its animation,
        /// sound and gun effect. It then raycasts from the camera centre up to ShootRange, hits any
        /// IHitable once with the ammo item and pushes any Rigidbody on the same object. One round
        /// is used whether or not anything was hit.
        /// </summary>
        public override void AttackClicked() {
            base.AttackClicked();
            int ammoAmount = SelectedItem.AmmoAmount;
            if (ammoAmount == 0) {
                GameManager.SoundManager.PlayGameFxForced(WeaponItem.EmptySound);
                return;
            }
            HandsController.SetAnimation(HandsAnimationType.Attack);
            GameManager.SoundManager.PlayGameFxForced(WeaponItem.ShotSound);

            GunController.MakeShotEffect();

            //рейкаст до объекта
            Ray ray = Player.PlayerCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            if (Player.RaycastIgnorePlayer(ray, out hit, WeaponItem.ShootRange)) {
                IHitable hitObject = hit.collider.gameObject.GetComponent<IHitable>();
                if (hitObject != null) {
                    hitObject.Hit(AmmoItem, 1);
                }
                //для коробок и пр
                var rigidbody = hit.collider.gameObject.GetComponent<Rigidbody>();
                if (rigidbody != null) {
                    // Impulse of magnitude 10 along the shot direction.
                    rigidbody.AddForce(ray.direction.normalized * 10, ForceMode.Impulse);
                }
            }

            SelectedItem.AmmoAmount--;
            if (Player.PlayerEquipmentController.OnAmmoChange != null) {
                Player.PlayerEquipmentController.OnAmmoChange(WeaponItem, SelectedItem.AmmoAmount, Player.Inventory.GetAmountResourceByName(WeaponItem.Ammo), AmmoItem);
            }

        }

        /// <summary>
        /// Only plays the reload sound. The ammo is moved in ReloadFinished.
        /// </summary>
        public override void ReloadClicked() {
            base.ReloadClicked();
            GameManager.SoundManager.PlayGameFx(WeaponItem.ReloadSound);
        }

    }
}
