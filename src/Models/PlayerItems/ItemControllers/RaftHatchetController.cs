/*
 * Drives a hatchet held with raft hands. Each attack click plays the attack animation and starts a
 * MeleeAttack whose OnAttackTime event calls OnMeleeAttack. That method casts a ray from the
 * camera centre up to 3 units. It strikes any IHitable found on the hit object or through a
 * HitableReference, and also calls OnHit on a RaftInteractiveTreeGardenBed on the hit object.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.PlayerActions;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.PlayerItems.HandsControllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class RaftHatchetController : BaseItemController
    {
        private const float MELEE_ATTACK_DISTANCE = 3f;

        private RaftNoHands _raftHands;

        protected override void OnControllerEnable()
        {
            base.OnControllerEnable();
            Player.Interface.MainHud.SwitchHudMode( MainHudMode.Simple );

            _raftHands = HandsController as RaftNoHands;
        }

        protected override void OnItemWasSelected(ItemHolder itemHolder)
        {

        }

        public override void AttackClicked()
        {
            base.AttackClicked();
            _raftHands.WeaponAnimation.Play("attack");
            // A new action replaces the current one on every click, with OnMeleeAttack subscribed
            // to its OnAttackTime event.
            Player.CurrentPlayerAction = new MeleeAttack();
            Player.CurrentPlayerAction.Init();
            (Player.CurrentPlayerAction as MeleeAttack).OnAttackTime += OnMeleeAttack;
        }

        private void OnMeleeAttack()
        {
            PlayerViewController player = GameManager.LevelManager.Player;
            Ray ray = player.PlayerCamera.ViewportPointToRay( new Vector3( 0.5f, 0.5f, 0 ) );
            RaycastHit hit;
            if ( player.RaycastIgnorePlayer( ray, out hit, MELEE_ATTACK_DISTANCE ) )
            {
                if ( hit.collider != null )
                {

                    var hittedGameObject = hit.collider.gameObject;

                    IHitable hitableComponent = hittedGameObject.GetComponent<IHitable>();

                    if ( hitableComponent == null )
                    {
                        var hitableReference = hittedGameObject.GetComponent<HitableReference>();
                        if ( hitableReference != null )
                        {
                            hitableComponent = hitableReference.HitableObject.GetComponent<IHitable>();
                        }
                    }


                    // Unlike a ray that hits nothing, hitting an object with no IHitable plays no
                    // sound.
                    if ( hitableComponent != null )
                    {
                        MaterialType matType = hitableComponent.GetMaterialType();
                        PlayHitSound( matType );
                        hitableComponent.Hit( SelectedItem.Item, 1 );
                    }

                    // Looked up on the collider's own object, separately from the IHitable lookup,
                    // so one object can receive both Hit and OnHit.
                    RaftInteractiveTreeGardenBed treeGardenBed = hittedGameObject.GetComponent<RaftInteractiveTreeGardenBed>();

                    if ( treeGardenBed != null )
                    {
                        treeGardenBed.OnHit( player );
                    }
                }
            }
            else
            {
                PlayHitSound( MaterialType.None );
            }
        }

        private void PlayHitSound( MaterialType matType )
        {
            // matType is ignored: every hit and every miss plays "wood_hit_1".
            GameManager.SoundManager.PlayGameFx( "wood_hit_1" );
        }
    }
}
