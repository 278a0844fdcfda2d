using Assets.Scripts.Controllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.UI.Craft
{
    /// <summary>
    /// Part of the inventory panel showing the player's current craft: its item and progress,
    /// and a button that cancels it with a refund.
    /// </summary>
    public class CraftPanel : UIView
    {
        public UiProgressBarController CraftProgressBar;
        public GameObject CancelButton;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            UIEventListener.Get(CancelButton).onClick = CancelButtonClicked;
        }

        private void CancelButtonClicked(GameObject go)
        {
            GameManager.LevelManager.Player.CraftController.CancelCraft();
        }

        private void Update()
        {
            var currentCraft = GameManager.LevelManager.Player.CraftController.CurrentCraft;
            CancelButton.SetActive(currentCraft != null);
            if (currentCraft == null)
            {
                CraftProgressBar.Disable();
                return;
            }

            CraftProgressBar.SetFillAmount(currentCraft.GetTotalProgress(),
                Localization.Get(currentCraft.Item.LocalizedName) + " x" + currentCraft.ItemAmount);
        }
    }
}
