/*
 * Runs building mode. Selecting the item turns construction mode on and starts in Repair, which
 * shows no template. Choosing another type looks up a pooled construction item and spawns its
 * template prefab into the hands. Each ManualUpdate raycasts from the screen centre for a placer
 * that accepts that part and snaps the template onto it. If none is found, the template is held at
 * the carry point. AttackClicked builds the real prefab at the same placer, registers it with the
 * construction manager, takes the recipe out of the inventory and refreshes the panels. The same
 * stored angle sets the Y rotation of both the template and the placed part.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Models.PlayerItems.HandsControllers;
using Assets.Scripts.UI.Craft;
using Assets.Scripts.UI.HUD;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers {
    public class ConstructionItemController : BaseItemController {

        /// <summary>
        /// текущий тип конструкций, которые будут строиться
        /// </summary>  
        private CurrentConstructionType _constructionType;

        /// <summary>
        /// текущее отображаемое строение
        /// </summary>
        private ItemBase _currentConstructionItem;

        /// <summary>
        /// Set in OnControllerEnable by casting the hands rig. It is null when the rig is not a
        /// RaftNoHands.
        /// </summary>
        private RaftNoHands _raftHands;

        private float _constructionHeightMod;

        /// <summary>
        /// The setter clamps the value to the range -1 to 1. For example, 1.5 is stored as 1 and -3
        /// as -1.
        /// </summary>
        public float ConstructionHeightMod {
            get {
                return _constructionHeightMod;
            }
            set {
                _constructionHeightMod = value;
                if (_constructionHeightMod < -1) {
                    _constructionHeightMod = -1;
                }
                if (_constructionHeightMod > 1) {
                    _constructionHeightMod = 1;
                }
            }
        }

        /// <summary>
        /// Grows by 90 on each rotate without wrapping (0, 90, 180, 270, 360, and so on). 360 gives
        /// the same Y rotation as 0.
        /// </summary>
        private float _constructionAngle;

        /// <summary>
        /// Fetched from the construction manager on the first selection and cached. Each placed
        /// part is re-parented under it.
        /// </summary>
        private GameObject _constructionsRoot;

        /// <summary>
        /// Maximum length, in world units, of each placer-search raycast.
        /// </summary>
        private const float RAYCAST_DISTANCE = 10;

        protected override void OnControllerEnable() {
            base.OnControllerEnable();
            _raftHands = HandsController as RaftNoHands;
        }

        /// <summary>
        /// The angle and height are reset so that each selection starts unrotated. Repair mode
        /// clears the hands and switches the HUD to Construction.
        /// </summary>
        protected override void OnItemWasSelected(ItemHolder itemHolder) {
            if (_constructionsRoot == null) {
                _constructionsRoot = GameManager.LevelManager.ConstructionManager.GetConstructionsRoot();
            }

            GameManager.LevelManager.ConstructionManager.SetConstructionMode(true);
            SetCurrentConstructionType(CurrentConstructionType.Repair);
            _constructionAngle = 0;
            ConstructionHeightMod = 0;
        }

        /// <summary>
        /// Each type maps to a fixed pool item id, and Repair maps to no item. A type not listed
        /// here keeps the previous item. The item is then read as ItemConstruction when its
        /// template is spawned.
        /// </summary>
        public void SetCurrentConstructionType(CurrentConstructionType constructionType) {
            _constructionType = constructionType;
            if (_constructionType == CurrentConstructionType.Repair) {
                _currentConstructionItem = null;
            } else if (_constructionType == CurrentConstructionType.ItemCatcher) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("item_catcher");
            } else if (_constructionType == CurrentConstructionType.Foundation) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("wood_foundation");
            } else if (_constructionType == CurrentConstructionType.Floor) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("wood_ceiling");
            } else if (_constructionType == CurrentConstructionType.Wall) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("wood_wall");
            } else if (_constructionType == CurrentConstructionType.WallWindow) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("wood_wall_window");
            } else if (_constructionType == CurrentConstructionType.Stairs) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("wood_stairs");
            } else if (_constructionType == CurrentConstructionType.Pillar) {
                _currentConstructionItem = FactoryManager.ItemBasePool.GetItem("metal_pillar");
            }

            InstantiateTemplate();
        }

        public CurrentConstructionType GetCurrentConstructionType() {
            return _constructionType;
        }

        public ItemBase GetCurrentConstructionItem() {
            return _currentConstructionItem;
        }

        /// <summary>
        /// Both branches clear the hands and switch the HUD. Storing the new template in
        /// InstantiatedWeapon lets the next ClearHands remove it.
        /// </summary>
        private void InstantiateTemplate() {
            if (_currentConstructionItem != null) {
                HandsController.ClearHands();
                HandsController.InstantiatedWeapon = GameResourcesManager.InstantiateFromReference((_currentConstructionItem as ItemConstruction).TemplatePrefab);
                GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(Assets.Scripts.UI.HUD.MainHudMode.Construction);
            } else {
                HandsController.ClearHands();
                GameManager.LevelManager.Player.Interface.MainHud.SwitchHudMode(Assets.Scripts.UI.HUD.MainHudMode.Construction);
            }
        }

        protected override void OnControllerDisable() {
            GameManager.LevelManager.ConstructionManager.SetConstructionMode(false);
        }

        public override void RotateClicked() {
            RotateConstructionItem();
        }

        /// <summary>
        /// The new angle is applied to the template at once, so the preview turns in the same frame
        /// as the click.
        /// </summary>
        private void RotateConstructionItem() {
            _constructionAngle += 90;
            // Assumes a template exists: the HUD forwards Rotate only when a construction item is
            // chosen, since in repair mode InstantiatedWeapon may be destroyed or null.
            UpdateConstructionRotation(HandsController.InstantiatedWeapon.transform);
        }

        public override void ManualUpdate(float deltaTime) {
            CheckConstructionTemplateUpdate();
        }

        /// <summary>
        /// Returns early in Repair mode or after the template is destroyed. The placer's position
        /// and full rotation are copied first, then the local Y is replaced by the chosen angle
        /// while X and Z stay as they were. If no construction is chosen or no placer is hit, only
        /// the position moves to the carry point and the rotation is left as it is.
        /// </summary>
        private void CheckConstructionTemplateUpdate() {
            if (HandsController.InstantiatedWeapon == null) {
                return;
            }
            Transform constructionTransform = HandsController.InstantiatedWeapon.transform;

            ItemConstruction itemConstruction = _currentConstructionItem as ItemConstruction;

            if (itemConstruction != null) {

                // Viewport point (0.5, 0.5) is the centre of the screen.
                Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)); //Camera setted in PlayerView
                ConstructionPartPlacer constructionPartPlacer = RaycastWhileNotFoundConstructionPlacer(ray, RAYCAST_DISTANCE, itemConstruction.ConstructionType);

                if (constructionPartPlacer != null) {
                    constructionTransform.position = constructionPartPlacer.transform.position;
                    constructionTransform.rotation = constructionPartPlacer.transform.rotation;

                    Vector3 newAngles = constructionTransform.localEulerAngles;
                    newAngles.y = _constructionAngle;
                    constructionTransform.localEulerAngles = newAngles;
                    return;
                }

            }
            constructionTransform.position = Player.CarryObjectPoint.transform.position;
        }

        /// <summary>
        /// Only the Y component changes. X and Z keep what the placer gave.
        /// </summary>
        private void UpdateConstructionRotation(Transform constructionTransform) {
            Vector3 constructionEuler = constructionTransform.localEulerAngles;
            constructionEuler.y = _constructionAngle;
            constructionTransform.localEulerAngles = constructionEuler;
        }

        /// <summary>
        /// Nothing happens unless the player can build and a construction type is chosen. A craft
        /// check for one unit must return Success. If it returns NotEnoughResources a localized
        /// message is shown. Any other state does nothing.
        /// </summary>
        public override void AttackClicked() {
            if (!Player.CanBuild) {
                return;
            }
            ItemConstruction itemConstruction = _currentConstructionItem as ItemConstruction;
            if (itemConstruction != null) {

                TryToStartCraftState CraftState = Player.CraftController.CanStartCraft(itemConstruction, 1);
                if (CraftState == TryToStartCraftState.Success) {
                    Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)); //Camera setted in PlayerView
                    // This is the same search the preview uses, so the part goes onto the placer
                    // where the template is shown.
                    ConstructionPartPlacer constructionPartPlacer = RaycastWhileNotFoundConstructionPlacer(ray, RAYCAST_DISTANCE, itemConstruction.ConstructionType);

                    if (constructionPartPlacer != null) {
                        // The part is created at the placer with zero offset and identity
                        // rotation. It is then re-parented, and assigning transform.parent keeps
                        // its world position.
                        GameObject newConstructionObj = GameResourcesManager.InstantiateFromReferenceLocal(itemConstruction.Prefab,
                            constructionPartPlacer.gameObject, Vector3.zero, Vector3.one, Quaternion.identity);

                        newConstructionObj.transform.parent = _constructionsRoot.transform;

                        Vector3 newAngles = newConstructionObj.transform.localEulerAngles;
                        // After re-parenting, this Y angle is in the local space of the
                        // constructions root.
                        newAngles.y = _constructionAngle;
                        newConstructionObj.transform.localEulerAngles = newAngles;

                        ConstructionManager constructionManager = Player.GameManager.LevelManager.ConstructionManager;
                        ConstructionObject constructionObj = newConstructionObj.GetComponent<ConstructionObject>();
                        constructionObj.Init(constructionManager, itemConstruction, string.Empty);
                        // The part is linked to the placer's main object and placed on it before
                        // the construction manager registers it.
                        constructionObj.Parent = constructionPartPlacer.MainObject;
                        constructionPartPlacer.MainObject.Place(constructionObj, constructionPartPlacer);

                        constructionManager.PlaceObject(constructionObj);
                        // Each recipe entry pairs a resource name with an amount, and that amount
                        // is removed from the inventory.
                        foreach (var linkedItem in _currentConstructionItem.Recipe) {
                            Player.Inventory.RemoveAmountResourceByName(linkedItem.Key, linkedItem.Value);
                        }

                        Player.Interface.InventoryPanel.Refresh();
                        Player.Interface.QuickslotsPanel.Refresh();

                        _raftHands.WeaponAnimation.Play("build");
                    }
                } else if (CraftState == TryToStartCraftState.NotEnoughResources) {
                    GameManager.LevelManager.Player.Interface.MainHud.ShowLogText(Localization.Get("ui-not_enough_resources_to_craft"));
                }
            }
        }

        /// <summary>
        /// raycast until a construction part placer that accepts the construction type is found
        /// </summary>
        public ConstructionPartPlacer RaycastWhileNotFoundConstructionPlacer(Ray ray, float dist, ConstructionObjectType constructionType, int maxIterations = 4) {
            int iterations = maxIterations;
            RaycastHit hit;
            List<Collider> disabledColliders = new List<Collider>();
            for (; iterations > 0; iterations--) {
                if (Player.RaycastIgnorePlayer(ray, out hit, dist)) {
                    ConstructionPartPlacer placer = hit.collider.gameObject.GetComponent<ConstructionPartPlacer>();
                    if (placer != null) {
                        if (placer.ConnectableObjects.Contains(constructionType)) {
                            foreach (var item in disabledColliders) {
                                item.enabled = true;
                            }
                            return placer;
                        } else {
                            disabledColliders.Add(hit.collider);
                            hit.collider.enabled = false;
                        }
                    }
                } else {
                    foreach (var item in disabledColliders) {
                        item.enabled = true;
                    }
                    return null;
                }
            }
            foreach (var item in disabledColliders) {
                item.enabled = true;
            }
            return null;
        }

    }
}
