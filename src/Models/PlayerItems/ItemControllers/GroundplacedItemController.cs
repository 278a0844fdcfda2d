/*
 * Handles items placed on the ground. On selection, an item with a template prefab that is not an
 * ItemFarming gets its template spawned at the player's carry point, and the template's
 * GroundPlacementItemController is given the player. Farming items are left to
 * FarmingItemController. On attack, once the template reports IsReady, WorldObjectsCreator creates
 * the object at the template's position and Euler rotation, and one item is used up through
 * ReduceItemAmount. That can empty the stack and switch to empty hands.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers {
    public class GroundplacedItemController : BaseItemController {

        protected override void OnControllerEnable() {
            base.OnControllerEnable();
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(MainHudMode.Simple);
        }

        protected override void OnItemWasSelected(ItemHolder itemHolder) {

            ItemGroundPlaced itemGround = itemHolder.Item as ItemGroundPlaced;
            // The selected item is read as an ItemGroundPlaced, and its template prefab is read
            // without a null check.
            if (!string.IsNullOrEmpty(itemGround.TemplatePrefab) && !(itemGround is ItemFarming)) {
                HandsController.InstantiatedWeapon = GameResourcesManager.InstantiateFromReferenceScaleSaving(itemGround.TemplatePrefab, Player.CarryObjectPoint);
                HandsController.InstantiatedWeapon.GetComponent<GroundPlacementItemController>().Init(Player);
            }
        }

        public override void AttackClicked() {
            base.AttackClicked();
            ItemGroundPlaced item = SelectedItem.Item as ItemGroundPlaced;
            // The template object is only read when the item has a template prefab, because the
            // condition short-circuits.
            if (!string.IsNullOrEmpty(item.TemplatePrefab) && HandsController.InstantiatedWeapon.GetComponent<GroundPlacementItemController>().IsReady) {
                CreateBaseGroundObject(item, HandsController.InstantiatedWeapon);
            }
        }

        private void CreateBaseGroundObject(ItemBase item, GameObject referenceObj) {
            GameManager.LevelManager.WorldObjectsCreator.CreateGroundPlacementObject(item as ItemGroundPlaced, referenceObj.transform.position, referenceObj.transform.rotation.eulerAngles);
            ReduceItemAmount(1);
        }

    }
}
