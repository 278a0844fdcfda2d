/*
 * Handles placeable farming items. When an ItemFarming with a template prefab is selected, the
 * template is spawned at the player's carry point and its FarmingPlacementController is given the
 * player. On attack, once that controller reports IsReady, WorldObjectsCreator creates the farming
 * object at the template's position and Euler rotation, and one item is used up. That can empty
 * the stack and switch to empty hands.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers {
    public class FarmingItemController : BaseItemController {

        protected override void OnControllerEnable() {
            base.OnControllerEnable();
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(MainHudMode.Simple);
        }

        /// <summary>
        /// With no template prefab nothing is spawned, and InstantiatedWeapon keeps whatever
        /// ClearHands left.
        /// </summary>
        protected override void OnItemWasSelected(ItemHolder itemHolder) {

            ItemFarming itemFarming = itemHolder.Item as ItemFarming;
            if (itemFarming != null && !string.IsNullOrEmpty(itemFarming.TemplatePrefab)) {
                HandsController.InstantiatedWeapon = GameResourcesManager.InstantiateFromReferenceScaleSaving(itemFarming.TemplatePrefab, Player.CarryObjectPoint);
                HandsController.InstantiatedWeapon.GetComponent<FarmingPlacementController>().Init(Player);
            }
        }

        public override void AttackClicked() {
            base.AttackClicked();
            ItemFarming item = SelectedItem.Item as ItemFarming;
            // The conditions short-circuit, so the template object is only read when the item has
            // a template prefab.
            if (item != null && !string.IsNullOrEmpty(item.TemplatePrefab) && HandsController.InstantiatedWeapon.GetComponent<FarmingPlacementController>().IsReady) {
                CreateFarmingGroundObject(item, HandsController.InstantiatedWeapon);
            }
        }

        /// <summary>
        /// The item is passed to the creator as an ItemGroundPlaced.
        /// </summary>
        private void CreateFarmingGroundObject(ItemBase item, GameObject referenceObj) {
            GameManager.LevelManager.WorldObjectsCreator.CreateFarmingObject(item as ItemGroundPlaced, referenceObj.transform.position, referenceObj.transform.rotation.eulerAngles);
            ReduceItemAmount(1);
        }

    }
}
