/*
 * Clears SelectedItem when initialized and switches the HUD to Car mode each time it is enabled.
 * ItemWasSelected still sets SelectedItem again afterwards.
 */
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers {
    public class CarItemController : BaseItemController {

        protected override void OnControllerInitialize() {
            base.OnControllerInitialize();
            SelectedItem = null;
        }

        protected override void OnControllerEnable() {
            base.OnControllerEnable();
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(Assets.Scripts.UI.HUD.MainHudMode.Car);
        }



    }
}
