/*
 * Handles a hand-held melee item. Selecting it spawns the item's in-hand prefab. An attack click
 * plays the attack animation and starts a MeleeAttack action, whose OnAttackTime event calls
 * OnMeleeAttack. At that moment a ray from the centre of the player camera finds the target. A
 * hitable target is struck and, if it asks for it, its health is shown on the HUD. PlayHitSound
 * picks the tool's sound by the material hit, or the air sound when nothing hitable was struck.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.PlayerActions;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Base;
using Assets.Scripts.Models.Items.SpecialItems;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class MeleeItemController : BaseItemController
    {
        /// <summary>
        /// Reach of the melee ray in world units; anything further than 3 units away counts as a
        /// miss.
        /// </summary>
        private const float MELEE_ATTACK_DISTANCE = 3f;

        protected override void OnControllerEnable()
        {
            base.OnControllerEnable();
            Player.Interface.MainHud.SwitchHudMode(MainHudMode.Simple);
        }

        protected override void OnItemWasSelected(ItemHolder itemHolder)
        {
            // Assumes the selected item is an ItemHandy; for any other item the cast gives null
            // and reading InHandPrefab throws.
            var handyItem = itemHolder.Item as ItemHandy;
            HandsController.InstantiatedWeapon = GameResourcesManager.InstantiateFromReferenceScaleSaving(handyItem.InHandPrefab, HandsController.WeaponPlacer);
            HandsController.SetAnimation(HandsAnimationType.Idle);
        }

        public override void AttackClicked()
        {
            base.AttackClicked();

            // Torches run the base click handling but start no attack, so OnMeleeAttack never
            // fires for them.
            if (SelectedItem.Item is ItemTorch)
            {
                return;
            }

            HandsController.SetAnimation(HandsAnimationType.Attack);
            // Each click replaces the player's current action with a fresh MeleeAttack and
            // subscribes OnMeleeAttack to its OnAttackTime event, so the hit is resolved when that
            // event fires, not on the click.
            Player.CurrentPlayerAction = new MeleeAttack();
            Player.CurrentPlayerAction.Init();
            (Player.CurrentPlayerAction as MeleeAttack).OnAttackTime += OnMeleeAttack;
        }

        private void OnMeleeAttack()
        {
            PlayerViewController player = GameManager.LevelManager.Player;
            // Items with zero damage points do nothing when the attack lands, not even the miss
            // sound.
            if (SelectedItem != null && SelectedItem.Item.DamagePoints > 0)
            {
                // Viewport point (0.5, 0.5) is the middle of the view, so the ray follows the
                // camera's line of sight.
                Ray ray = player.PlayerCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (player.RaycastIgnorePlayer(ray, out hit, MELEE_ATTACK_DISTANCE))
                {
                    if (hit.collider != null)
                    {

                        var hittedGameObject = hit.collider.gameObject;

                        IHitable hitableComponent = hittedGameObject.GetComponent<IHitable>();

                        // A collider without IHitable may carry a HitableReference; the IHitable
                        // is then looked up on the object it references.
                        if (hitableComponent == null)
                        {
                            var hitableReference = hittedGameObject.GetComponent<HitableReference>();
                            if (hitableReference != null)
                            {
                                hitableComponent = hitableReference.HitableObject.GetComponent<IHitable>();
                            }
                        }


                        if (hitableComponent != null)
                        {
                            MaterialType matType = hitableComponent.GetMaterialType();
                            PlayHitSound(matType);
                            hitableComponent.Hit(SelectedItem.Item, 1);
                            if (hitableComponent != null)
                            {
                                var damageable = hitableComponent as IDamageable;
                                if (damageable != null && damageable.NeedShowDamage())
                                {
                                    // Health is read after Hit, so any change Hit made is already
                                    // shown; current 40 and maximum 100 give the text "40/100".
                                    string hpText = damageable.GetHp() + "/" + damageable.GetMaxHp();
                                    player.Interface.MainHud.ShowLogText(hpText);
                                }
                            }
                        }
                        else
                        {
                            // Something was hit but it is not hitable, so it plays the same sound
                            // as a swing through air.
                            PlayHitSound(MaterialType.None);
                        }
                    }
                }
                else
                {
                    PlayHitSound(MaterialType.None);
                }
            }
        }
        private void PlayHitSound(MaterialType matType)
        {
            // Only ItemTool items have hit sounds; other items attack silently, and material types
            // other than these four play nothing.
            ItemTool tool = SelectedItem.Item as ItemTool;
            if (tool != null)
            {
                if (matType == MaterialType.Wood)
                {
                    GameManager.SoundManager.PlayGameFx(tool.AttackWoodSound);
                }
                if (matType == MaterialType.Stone)
                {
                    GameManager.SoundManager.PlayGameFx(tool.AttackStoneSound);
                }
                if (matType == MaterialType.Meat)
                {
                    GameManager.SoundManager.PlayGameFx(tool.AttackBodySound);
                }
                if (matType == MaterialType.None)
                {
                    GameManager.SoundManager.PlayGameFx(tool.AttackAirSound);
                }
            }
        }

        public override void ManualUpdate(float deltaTime)
        {
            base.ManualUpdate(deltaTime);
        }

    }
}
