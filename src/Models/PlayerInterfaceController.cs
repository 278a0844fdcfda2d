/*
 * Builds and owns the HUD and panels for one player. Init stores the player and its GameManager,
 * then creates the main HUD and wires its quick-slot panel to the player's inventory. It opens the
 * inventory and stats panels through the display manager and hides them at once, so they exist but
 * start hidden. OnDestroy removes the HUD, the quick slots and the inventory panel.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.UI.HUD;
using Assets.Scripts.UI.IngameMenuPanels;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class PlayerInterfaceController : MonoBehaviour
    {
        private GameManager _gameManager;

        private PlayerViewController _player;

        public InventoryPanel InventoryPanel { get; private set; }
        public QuickslotsPanel QuickslotsPanel { get; private set; }
        public PlayerMainHUD MainHud { get; private set; }
        public UiCharacterStatsPanel StatsPanel { get; private set; }

        public void Init(PlayerViewController player)
        {
            _player = player;
            _gameManager = player.GameManager;
            SetupInterface();
        }

        private void SetupInterface()
        {
            // The HUD is attached under the first entry of UIRoot.list, so a UIRoot must already
            // exist.
            MainHud = GameResourcesManager.AddChildFromReference(UIRoot.list[0].gameObject, "MainHud").GetComponent<PlayerMainHUD>();
            MainHud.Init(_gameManager);

            QuickslotsPanel = MainHud.QuickSlotsPanel;
            QuickslotsPanel.Init(_gameManager);
            QuickslotsPanel.SetInventory(_player.Inventory);

            InventoryPanel = _gameManager.DisplayManager.ShowView("InventoryPanel", null) as InventoryPanel;
            InventoryPanel.Init(_gameManager);
            InventoryPanel.SetInventory(_player.Inventory);
            InventoryPanel.Hide();

            StatsPanel = _gameManager.DisplayManager.ShowView("CharacterStatsPanel", null) as UiCharacterStatsPanel;
            StatsPanel.Init(_gameManager);
            StatsPanel.Hide();
        }

        private void OnDestroy()
        {
            // Each check covers a panel that was never created or is already destroyed, since
            // destroyed Unity objects compare equal to null.
            if (InventoryPanel != null)
            {
                Destroy(InventoryPanel.gameObject);
            }
            if (QuickslotsPanel != null)
            {
                Destroy(QuickslotsPanel.gameObject);
            }
            if (MainHud != null)
            {
                Destroy(MainHud.gameObject);
            }
        }
    }
}
