/*
 * Specialises the fire weapon controller for a pistol: after base selection the held weapon object
 * is renamed "gun", and reload plays the reload animation and calls ReloadWeapon with 1.5.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items.SpecialItems;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class PistolItemController : FireWeaponController
    {
        protected override void OnItemWasSelected(ItemHolder itemHolder)
        {
            base.OnItemWasSelected(itemHolder);
            HandsController.InstantiatedWeapon.name = "gun";
        }

        public override void ReloadClicked()
        {
            base.ReloadClicked();
            HandsController.SetAnimation(HandsAnimationType.Reload);
            GunController.ReloadWeapon(1.5f);
        }
    }
}
