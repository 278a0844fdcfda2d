/*
 * Runs a fishing rod with a distance-based catch. Each frame a rope is drawn from the rod tip
 * toward the water, and the HUD fishing widget shows how close the spawner's nearest fish is. The
 * widget is enabled while a downward check from the tip finds water and the player is not under
 * water. An attack click catches the nearest fish when its squared distance to the rod is below 2.
 * ReleaseFish then holds the fish at the rope's end for one second before freeing it and adding
 * raw fish to the inventory.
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
    public class RodItemController : BaseItemController
    {
	    public Vector3 PrevInWaterPos { get; set; }

	    private RaftNoHands _raftHands;
	    
        private Transform _fishingRodEnd;
        private LineRenderer _rope;
        /// <summary>
        /// Seconds until the next water check: 2 after a miss, and kept at or below 0 while over
        /// water.
        /// </summary>
        private float _refreshTimer = 0;

        protected override void OnControllerEnable()
        {
            base.OnControllerEnable();
            // The hands must be RaftNoHands; otherwise the rope setup below throws on the null
            // cast result.
            _raftHands = HandsController as RaftNoHands;
            GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(MainHudMode.Simple);

            // The rope and rod-tip transform are set up once; later enables only show the existing
            // rope.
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
            HandsController.SetAnimation(HandsAnimationType.Attack);
            FishSpawnController fishSpawnController = GameManager.LevelManager.FishSpawnController;
            // A squared distance below 2 means the fish is within about 1.41 units of the rod.
            if (fishSpawnController.NearFish != null && fishSpawnController.NearFish.SqrDistToFishingRod < 2f )
            {
                // ReleaseFish runs up to its first yield inside StartCoroutine and reads NearFish
                // there, so NearFish is cleared only after this call.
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
                fishTransf.position = PrevInWaterPos;
                holdTimeLeft -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            fish.IsDead = true;
            fish.NeedToBeFree = true;
            fishTransf.parent = null;
            // After release the fish is detached and placed at the world origin.
            fishTransf.position = Vector3.zero;
            fishTransf.localEulerAngles = new Vector3(0, 0, 0);
            GameManager.LevelManager.Player.Inventory.Add(FactoryManager.ItemHolderFactory.GetItem("raw_fish"));
        }

        private void PrepareLine()
        {
            GameObject ropeGameObject = new GameObject();
            ropeGameObject.transform.position = Vector3.zero;
            ropeGameObject.AddComponent<LineRenderer>();
            _rope = ropeGameObject.GetComponent<LineRenderer>();
            _rope.material = new Material(Shader.Find("Particles/Additive"));
            Color ropeColor = new Color(0.3f, 0.3f, 0.3f, 0.5f);
            _rope.SetColors(ropeColor, ropeColor);
            _rope.SetWidth(0.025f, 0.025f);
        }

        private void UpdateNearFish()
        {
            UiFishingWidget fishingWidget = Player.Interface.MainHud.FishingWidget;
            FishSpawnController fishSpawnController = GameManager.LevelManager.FishSpawnController;
            if (fishSpawnController != null && fishSpawnController.NearFish != null)
            {
                // Divides the squared distance by 9, so a fish at squared distance 4.5 gives 0.5.
                fishingWidget.SetSpritePos( fishSpawnController.NearFish.SqrDistToFishingRod / 9);
            }
            else
            {
                // -1 is passed when there is no spawner or no nearby fish.
                fishingWidget.SetSpritePos( -1f );
            }
        }

        private void LateUpdate()
        {
            if (_rope != null && _rope.enabled)
            {
                // Vector3.zero counts as unset, so the rope end falls back to 3 units below the
                // tip.
                if (PrevInWaterPos == Vector3.zero)
                {
                    PrevInWaterPos = _fishingRodEnd.position + Vector3.down * 3;
                }
                _rope.SetPosition(0, _fishingRodEnd.position);
                _rope.SetPosition(1, PrevInWaterPos);
                // The rope was drawn to last frame's point; this frame's default is set here and
                // is replaced below only by a water hit.
                PrevInWaterPos = _fishingRodEnd.position + Vector3.down * 3;

                // Runs every frame while the rope is shown, even while the water check waits on
                // its timer.
                UpdateNearFish();

                if (_refreshTimer <= 0)
                {
                    UiFishingWidget fishingWidget = Player.Interface.MainHud.FishingWidget;
                    Ray ray = new Ray(_fishingRodEnd.position, Vector3.down);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 3))
                    {
                        if (hit.collider.GetComponent<WaterVolumeController>() != null && !Player.IsUnderWater)
                        {
                            fishingWidget.Enable();
                            PrevInWaterPos = hit.point;
                        }
                        else
                        {
                            // The widget stays disabled while the timer runs down, since the next
                            // check comes only after 2 seconds.
                            fishingWidget.Disable();
                            _refreshTimer = 2;
                        }
                    }
                    else
                    {
                        fishingWidget.Disable();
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
