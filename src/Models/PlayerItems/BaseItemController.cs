/*
 * Base for what the player does with the selected item. Initialize wires in the game manager, the
 * level's player, the player's equipment and a hands rig, then calls the OnControllerInitialize
 * hook. ItemWasSelected, EnableController and DisableController move the hands object between
 * active and inactive and call the matching hooks. Input arrives through virtual no-op methods
 * such as AttackClicked, RotateClicked and ReloadFinished, and subclasses override the ones they
 * handle. ReduceItemAmount uses up the selected item and clears its quickslot once the stack is
 * spent.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems {
    public class BaseItemController : MonoBehaviour {

        public ItemHolder SelectedItem {
            get; protected set;
        }

        protected GameManager GameManager;

        protected PlayerViewController Player;

        protected PlayerEquipmentController EquipmentController;

        protected BaseHandsController HandsController;

        protected bool RunMode;

        public void Initialize(GameManager gameManager, BaseHandsController handsController) {
            GameManager = gameManager;
            Player = GameManager.LevelManager.Player;
            EquipmentController = Player.PlayerEquipmentController;
            HandsController = handsController;
            OnControllerInitialize();
        }

        /// <summary>
        /// The order matters. The previous hands object is cleared before the hook runs, and
        /// SelectedItem is already set when the hook runs, so subclasses can read it there.
        /// </summary>
        public void ItemWasSelected(ItemHolder itemHolder) {
            SelectedItem = itemHolder;
            HandsController.ClearHands();
            EnableController();
            OnItemWasSelected(itemHolder);
        }

        public void EnableController() {
            HandsController.gameObject.SetActive(true);
            OnControllerEnable();
        }

        public void DisableController() {
            HandsController.ClearHands();
            SelectedItem = null;
            HandsController.gameObject.SetActive(false);
            OnControllerDisable();
        }

        /// <summary>
        /// Example: with Amount 1, ReduceItemAmount(1) leaves 0, so the holder is dropped, the
        /// active quickslot is emptied and then unset, the panel refreshes and the hands are set to
        /// empty. With Amount 5 only the count and the panel change.
        /// </summary>
        protected void ReduceItemAmount(int amount) {
            SelectedItem.Amount -= amount;
            if (SelectedItem.Amount <= 0) {
                SelectedItem = null;
                Player.Interface.QuickslotsPanel.ActiveSlot.ItemHolder = null;
                Player.Interface.QuickslotsPanel.ActiveSlot = null;
            }
            Player.Interface.QuickslotsPanel.Refresh();

            if (SelectedItem == null) {
                //временно убираем предмет
                EquipmentController.SetEmptyHands();
            }
        }

        public virtual void AttackClicked() {

        }

        public virtual void ReloadClicked() {

        }

        public virtual void PlusClicked() {

        }

        public virtual void MinusClicked() {

        }

        public virtual void RotateClicked() {

        }

        public virtual void ReloadFinished() {

        }

        protected virtual void OnItemWasSelected(ItemHolder itemHolder) {

        }

        protected virtual void OnControllerInitialize() {

        }

        protected virtual void OnControllerEnable() {

        }

        protected virtual void OnControllerDisable() {

        }

        /// <summary>
        /// Unity never calls this by itself, because it is not named Update, so the owner must call
        /// it each frame with the elapsed time.
        /// </summary>
        public virtual void ManualUpdate(float deltaTime) {

        }
    }
}
