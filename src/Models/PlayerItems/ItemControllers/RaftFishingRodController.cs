/*
 * Runs a fishing rod held with raft hands. Each frame a rope is drawn from the rod tip down toward
 * the water. While the tip is over water and the player is not under water, a bite timer counts
 * down. When it runs out, a fish is hooked for a two-second window, and an attack click in that
 * window catches the nearby fish. ReleaseFish then holds the fish at the rope's end for one
 * second, frees it and adds raw fish to the inventory.
 */
using System.Collections;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.PlayerActions;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Controllers.World.Spawn;
using Assets.Scripts.Controllers.World.Underwater;
using Assets.Scripts.Models.Items.Base;
using Assets.Scripts.Models.PlayerItems.HandsControllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class RaftFishingRodController : BaseItemController
    {
        private Transform _fishingRodEnd;
        private LineRenderer _rope;
        /// <summary>
        /// Seconds before the downward water check runs again: it is set to 2 when the check misses
        /// water, and stays at or below 0 while over water, so the check then runs every frame.
        /// </summary>
        private float _refreshTimer = 0;
        /// <summary>
        /// Counts down only on frames where the check finds water; because it starts at 0, the
        /// first such frame hooks a fish at once.
        /// </summary>
        private float _timeToFishBite;
        /// <summary>
        /// Seconds left in which attack can catch the hooked fish: set to 2 on a bite and to -1
        /// after a catch.
        /// </summary>
        private float _fishOnTheHookTime;
        public Vector3 PrevInWaterPos { get; set; }

        private RaftNoHands _raftHands;

        protected override void OnControllerEnable()
        {
            base.OnControllerEnable();
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(MainHudMode.Simple);

            // The hands must be RaftNoHands; otherwise the cast gives null and the rope setup
            // below throws.
            _raftHands = HandsController as RaftNoHands;

            // The rope is built once and reused on later enables; disabling only hides it.
            if (_rope == null)
            {
                _fishingRodEnd = _raftHands.WeaponEndPoint.transform;
                PrevInWaterPos = Vector3.zero;
                PrepareLine();
            }
            _rope.enabled = true;
        }

        protected override void OnItemWasSelected(ItemHolder itemHolder)
        {
            HandsController.SetAnimation(HandsAnimationType.Idle);
        }

        public override void AttackClicked()
        {
            base.AttackClicked();
            _raftHands.WeaponAnimation.Play("pull");
            FishSpawnController fishSpawnController = GameManager.LevelManager.FishSpawnController;
            if (fishSpawnController.NearFish != null && _fishOnTheHookTime > 0)
            {
                // -1 closes the catch window until the next bite sets it back to 2.
                _fishOnTheHookTime = -1f; 
                // StartCoroutine runs ReleaseFish up to its first yield before returning, and
                // ReleaseFish reads NearFish there, so clearing NearFish must stay after this
                // call.
                StartCoroutine(ReleaseFish(fishSpawnController.NearFish));
                fishSpawnController.NearFish.IsDead = true;
                fishSpawnController.NearFish = null;
            }
        }

        private IEnumerator ReleaseFish(FishController fish)
        {
            FishSpawnController fishSpawnContr = GameManager.LevelManager.FishSpawnController;
            Transform fishTransf = fishSpawnContr.NearFish.transform;
            fishTransf.parent = _fishingRodEnd;
            fishTransf.localEulerAngles = new Vector3(-90, 0, 0);

            float holdTimeLeft = 1f;
            while (holdTimeLeft > 0)
            {
                // The fish is pinned to the rope's water end every frame for one second, even
                // though its parent is the rod tip.
                fishTransf.position = PrevInWaterPos;
                holdTimeLeft -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            fish.IsDead = true;
            fish.NeedToBeFree = true;
            fishTransf.parent = null;
            fishTransf.position = Vector3.zero;
            fishTransf.localEulerAngles = new Vector3(0, 0, 0);
            GameManager.LevelManager.Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("raw_fish"));
        }

        private void PrepareLine()
        {
            // The rope lives on its own object with no parent, which is why OnDestroy destroys
            // that object explicitly.
            GameObject ropeGameObject = new GameObject();
            ropeGameObject.transform.position = Vector3.zero;
            ropeGameObject.AddComponent<LineRenderer>();
            _rope = ropeGameObject.GetComponent<LineRenderer>();
            _rope.material = new Material(Shader.Find("Particles/Additive"));
            Color ropeColor = new Color(0.3f, 0.3f, 0.3f, 0.5f);
            _rope.SetColors(ropeColor, ropeColor);
            _rope.SetWidth(0.025f, 0.025f);
        }

        private void LateUpdate()
        {
            if (_rope != null && _rope.enabled)
            {
                // Vector3.zero marks an unset position; the rope end then defaults to 3 units
                // below the rod tip.
                if (PrevInWaterPos == Vector3.zero)
                {
                    PrevInWaterPos = _fishingRodEnd.position + Vector3.down * 3;
                }
                _rope.SetPosition(0, _fishingRodEnd.position);
                // The far end uses last frame's point; after drawing, it is reset to 3 units below
                // the tip and replaced by this frame's hit only if water is found.
                _rope.SetPosition(1, PrevInWaterPos);
                PrevInWaterPos = _fishingRodEnd.position + Vector3.down * 3;

                if (_refreshTimer <= 0)
                {
                    Ray ray = new Ray(_fishingRodEnd.position, Vector3.down);
                    RaycastHit hit;
                    // Looks straight down for up to 3 units, the same length as the default rope.
                    if (Physics.Raycast(ray, out hit, 3))
                    {
                        if (hit.collider.GetComponent<WaterVolumeController>() != null && !Player.IsUnderWater)
                        {
                            PrevInWaterPos = hit.point;
                            _timeToFishBite -=  Time.deltaTime;
                            if (_timeToFishBite < 0f)
                            {
                                _fishOnTheHookTime = 2f;
                                _timeToFishBite = Random.Range( 5f, 10f );
                                _raftHands.WeaponAnimation.Play( "fish_hooked" );
                            }

                            if (_fishOnTheHookTime > 0)
                            {
                                _fishOnTheHookTime -= Time.deltaTime;
                            }
                        }
                        else
                        {
                            _refreshTimer = 2;
                        }
                    }
                    else
                    {
                        _refreshTimer = 2;
                    }
                }
                else
                {
                    _refreshTimer -= Time.deltaTime;
                }
            }
        }

        protected override void OnControllerDisable()
        {
            base.OnControllerDisable();
            _rope.enabled = false;

        }

        private void OnDestroy()
        {
            if (_rope != null)
            {
                Destroy(_rope.gameObject);
            }
        }
    }
}
