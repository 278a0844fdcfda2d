/*
 * Specialises the fire weapon controller for a rifle: reload plays the reload animation and calls
 * ReloadWeapon with 3.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items.SpecialItems;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class RifleItemController : FireWeaponController
    {
        public override void ReloadClicked()
        {
            base.ReloadClicked();
            HandsController.SetAnimation(HandsAnimationType.Reload);
            GunController.ReloadWeapon(3f);
        }
    }
}
