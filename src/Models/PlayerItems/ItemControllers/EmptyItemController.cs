/*
 * Clears SelectedItem when initialized, switches the HUD to Simple mode when enabled, and on
 * attack only plays the hands' Attack trigger.
 */
using UnityEngine;
using Assets.Scripts.UI.HUD;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers {
    public class EmptyItemController : BaseItemController {

        protected override void OnControllerInitialize() {
            base.OnControllerInitialize();
            SelectedItem = null;
        }

        protected override void OnControllerEnable() {
            base.OnControllerEnable();
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(Assets.Scripts.UI.HUD.MainHudMode.Simple);
        }

        public override void AttackClicked() {
            base.AttackClicked();
            HandsController.SetAnimation(HandsAnimationType.Attack);
        }

    }
}
