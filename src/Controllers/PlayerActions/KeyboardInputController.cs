using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers.PlayerActions
{
    /// <summary>
    /// PC controls, driven by the player each frame once Space switched them on: W A S D move,
    /// arrow keys look, Left Shift sprints, E uses (hold to grab), F attacks, R reloads, 1 to 5
    /// pick a quick slot, I opens the inventory, C the stats panel, H toggles the HUD stats, M the
    /// map. Space (jump) is read by the player itself.
    /// </summary>
    public class KeyboardInputController : MonoBehaviour
    {
        private static readonly KeyCode[] QuickSlotKeys =
        {
            KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5
        };

        public void ProcessInput(PlayerViewController player)
        {
            player.MoveController.MoveInput = new Vector2(GetAxis(KeyCode.D, KeyCode.A), GetAxis(KeyCode.W, KeyCode.S));
            player.MoveController.LookInput = new Vector2(GetAxis(KeyCode.RightArrow, KeyCode.LeftArrow),
                GetAxis(KeyCode.UpArrow, KeyCode.DownArrow));

            if (Input.GetKeyDown(KeyCode.LeftShift))
                player.SprintButtonPressed(null, true);
            if (Input.GetKeyUp(KeyCode.LeftShift))
                player.SprintButtonPressed(null, false);

            if (Input.GetKeyDown(KeyCode.E))
                player.UseButtonPressed(null, true);
            if (Input.GetKeyUp(KeyCode.E))
                player.UseButtonPressed(null, false);

            if (Input.GetKeyDown(KeyCode.F))
                player.AttackButtonClicked(null);
            if (Input.GetKeyDown(KeyCode.R))
                player.ReloadButtonClicked(null);
            if (Input.GetKeyDown(KeyCode.I))
                player.InventoryButtonClicked(null);
            if (Input.GetKeyDown(KeyCode.C))
                player.StatsPanelButtonClicked(null);
            if (Input.GetKeyDown(KeyCode.H))
                player.StatsButtonClicked(null);
            if (Input.GetKeyDown(KeyCode.M))
                player.MapButtonClicked(null);

            var quickSlots = player.Interface.QuickslotsPanel.QuickSlots;
            for (int i = 0; i < QuickSlotKeys.Length && i < quickSlots.Count; i++)
            {
                if (Input.GetKeyDown(QuickSlotKeys[i]))
                    player.Interface.QuickslotsPanel.OnSlotClicked(quickSlots[i].gameObject);
            }
        }

        private static float GetAxis(KeyCode positive, KeyCode negative)
        {
            return (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
        }
    }
}
