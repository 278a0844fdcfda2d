/*
 * Shows a tin can held with raft hands as one of three glass models: empty, sea water or clean
 * water. Attacking with clean water drinks it through the equipment controller and empties the
 * quick slot once the amount reaches 0. Attacking with an empty can aimed at water within 4 units
 * puts a new raw-water can in that quick slot.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.PlayerItems.HandsControllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class RaftGlassItemController : BaseItemController
    {
        private RaftNoHandsGlass _raftHands;
        /// <summary>
        /// Holder from the last selection; AttackClicked reads it, and it becomes null once the
        /// last clean water is drunk.
        /// </summary>
        private ItemHolder _selectedItemHolder;
        
        protected override void OnControllerEnable()
        {
            base.OnControllerEnable();
            Player.Interface.MainHud.SwitchHudMode(MainHudMode.Simple);

            _raftHands = HandsController as RaftNoHandsGlass;
        }

        protected override void OnItemWasSelected(ItemHolder itemHolder)
        {
            _selectedItemHolder = itemHolder;

            // Each kind of can shows its own glass: empty, sea water or clean water.
            if (itemHolder.Item.Names.Contains("tincan"))
            {
                _raftHands.GlassCleanWater.SetActive(false);
                _raftHands.GlassSaltWater.SetActive(false);
                _raftHands.GlassEmpty.SetActive(true);
            }

            // The three checks are not exclusive; each sets all three glasses, so the last check
            // that matches decides what is shown.
            if (itemHolder.Item.Names.Contains("tincan_raw_water"))
            {
                _raftHands.GlassCleanWater.SetActive(false);
                _raftHands.GlassSaltWater.SetActive(true);
                _raftHands.GlassEmpty.SetActive(false);
            }

            if (itemHolder.Item.Names.Contains("tincan_water"))
            {
                _raftHands.GlassCleanWater.SetActive(true);
                _raftHands.GlassSaltWater.SetActive(false);
                _raftHands.GlassEmpty.SetActive(false);
            }
        }

        public override void AttackClicked()
        {
            base.AttackClicked();

            // A can of clean water is drunk; an empty can scoops sea water.
            if (_selectedItemHolder.Item.Names.Contains("tincan_water"))
            {
                Player.PlayerEquipmentController.ForcedUseConsumable(_selectedItemHolder);
                // When the drink leaves 0, the holder is found in the quick slots by reference and
                // its slot emptied; a holder not found there is left as it is.
                if (_selectedItemHolder.Amount == 0)
                {
                    int i = 0;
                    foreach (ItemHolder itemHolder in Player.Inventory.QuickSlots)
                    {
                        if (itemHolder == _selectedItemHolder)
                        {
                            Player.Inventory.QuickSlots[i] = null;
                            _selectedItemHolder = null;
                            Player.Interface.QuickslotsPanel.Refresh();
                            Player.PlayerEquipmentController.SetEmptyHands();
                            // Returning straight after changing the slot means the foreach never
                            // advances over the modified collection.
                            return;
                        }
                        i++;
                    }
                }
            }
            else if (_selectedItemHolder.Item.Names.Contains("tincan"))
            {
                // The ray goes through the middle of the main camera's view and is checked up to 4
                // units.
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (Player.RaycastIgnorePlayer(ray, out hit, 4f))
                {
                    if (hit.collider.GetComponent<WaterVolumeController>() != null)
                    {
                        int i = 0;
                        foreach (ItemHolder itemHolder in Player.Inventory.QuickSlots)
                        {
                            if (itemHolder == _selectedItemHolder)
                            {
                                 Player.Inventory.QuickSlots[i] = FactoryManager.ItemHolderFactory.GetItem("tincan_raw_water");
                                 Player.Interface.QuickslotsPanel.Refresh();
                                 // Selecting the new holder again stores it as the selected holder
                                 // and switches the visuals to the sea-water glass.
                                 OnItemWasSelected(Player.Inventory.QuickSlots[i]);
                                 return;
                            }
                            i++;
                        }
                    }
                }
            }
        }
    }
}
