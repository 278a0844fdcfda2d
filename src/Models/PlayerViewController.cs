/*
 * Drives the first-person player. Init creates or fetches the crafting, respawn, movement,
 * swimming, touch-picking, inventory, interface, equipment and screen-effect helpers, and caches
 * the colliders of no-construction zones. OnUpdate does nothing until Init has finished and the
 * player is alive; after that it runs timers, targeting and input each frame. Button handlers and
 * keyboard input cast a ray from the screen centre to find things to use, pick up or grab, and the
 * player's own CharacterController is switched off during each cast. Damage lowers health and
 * starts a death sequence that ends in an after-death panel. GetModel and RestoreDataFromSaveModel
 * move position, play time, stats, skills and inventory to and from a PlayerSaveModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Characters;
using static Assets.Scripts.Controllers.Characters.Behaviours.BasicLifeFormBehavior;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.Effects;
using Assets.Scripts.Controllers.PlayerActions;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Models.PlayerItems;
using Assets.Scripts.Models.SaveModels;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Craft;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class PlayerViewController : Character
    {
        public GameObject CarryObjectPoint;
        public Camera PlayerCamera;
        /// <summary>
        /// UpdateNearWorldItem sets this item, and it is cleared when the item moves beyond squared
        /// distance 30, when its ItemHolder becomes null, or when the player picks it up.
        /// </summary>
        public WorldItem NearWorldItem;
        /// <summary>
        /// This is the auto-aim target. It is only set while AutoAimMode is on, and UpdateAutoAim
        /// clears it.
        /// </summary>
        public BasicLifeForm NearAnimal;

        public CameraShaking CameraShaking;

        public Transform CachedTransform { get; private set; }
        public FpsControls MoveController { get; private set; }
        public PlayerInterfaceController Interface { get; private set; }
        public PlayerEquipmentController PlayerEquipmentController { get; private set; }
        public PlayerRespawnController RespawnController { get; private set; }
        public ScreenEffectsController ScreenEffects { get; private set; }

        private KeyboardInputController _keyboardInputController;

        /// <summary>
        /// This is the object being carried after a long press. While it is set, the next use click
        /// or grab places it instead of casting a ray.
        /// </summary>
        private IMoveable _currentMoveableObj;
        private bool _useButtonPressed;
        /// <summary>
        /// This counts the seconds the use button has been held. CheckUseButton compares it with
        /// the 1-second threshold below to tell a short click (use) from a long hold (grab).
        /// </summary>
        private float _useButtonPressTime;
        private const float UseButtonPressTreshold = 1.0f;

        /// <summary>
        /// This is the largest ray distance, in world units, for use, grab and hover-text casts.
        /// </summary>
        private const float USE_OBJECT_DISTANCE = 5f;

        /// <summary>
        /// This counts down to the next hover-text ray. Because it starts at 1, the first check
        /// runs about one second after updates begin, and the checks repeat about once a second
        /// after that.
        /// </summary>
        private float _raycastTimer = 1;

        public bool AutoAimMode { get; private set; }
        public bool Initialized { get; private set; }

        private GameManager _gameManager;

        /// <summary>
        /// The first zone check runs after about 1 second. UpdateNoConstructionZone then resets
        /// this timer to 3 seconds.
        /// </summary>
        private float _constructionZoneCheckTimer = 1f;
        /// <summary>
        /// This list is filled once in Init from the zones that exist at that moment. Zones that
        /// appear later are not checked.
        /// </summary>
        private readonly List<Collider> _noConstructionZoneColliders = new List<Collider>();
        /// <summary>
        /// This stays false, its default, until the first zone check has run.
        /// </summary>
        public bool CanBuild { get; private set; }
        /// <summary>
        /// TryUseObject sets this only while the object's Use call runs, and it is null again
        /// afterwards.
        /// </summary>
        public IBaseInteractive CurrentUsableObject { get; set; }

        public PlayerCommonParameters PlayerParams { get; private set; }
        public BasePlayerAction CurrentPlayerAction { get; set; }
        public TouchItemPicker TouchItemPicker { get; set; }

        void Start()
        {
            // MakeDamage shakes the camera through this component.
            CameraShaking = GetComponent<CameraShaking>();
        }

        /// <summary>
        /// The game manager is stored before base.Init, and PlayerParams is read after it. The
        /// Inventory is created before the interface is initialised. Initialized is set last, so
        /// OnUpdate ignores every frame until all the helpers below exist.
        /// </summary>
        public override void Init(GameManager gameManager = null)
        {
            _gameManager = gameManager;
            base.Init(gameManager);
            PlayerParams = GameManager.DataManager.CommonParameters;

            CachedTransform = transform;

            CraftController = new CraftController();
            CraftController.Init(gameManager);

            RespawnController = new PlayerRespawnController();
            RespawnController.Initialize(gameManager);

            MoveController = gameObject.GetComponent<FpsControls>();
            MoveController.Initialize();
            // This replaces any Camera assigned in the inspector with the camera on the movement
            // controller's pivot.
            PlayerCamera = MoveController.CameraPivot.gameObject.GetComponent<Camera>();
            gameObject.AddComponent<PlayerSwimController>().Initialize(this);

            TouchItemPicker = gameObject.AddComponent<TouchItemPicker>();
            TouchItemPicker.Initialize(this);

            // A fresh, empty inventory is created here. RestoreDataFromSaveModel later fills its
            // slots from a save.
            Inventory = new Inventory();
            Inventory.Init();
            Inventory.PlayerInventory = true;

            PlayerEquipmentController = gameObject.GetComponent<PlayerEquipmentController>();
            // The interface is added as a new component on each Init, and OnDestroy destroys it.
            Interface = gameObject.AddComponent<PlayerInterfaceController>();
            Interface.Init(this);
            PlayerEquipmentController.Initialize(gameManager);

            ScreenEffects = GetComponent<ScreenEffectsController>();
            ScreenEffects.Initialize(gameManager);

            // Zones without a Collider are skipped, so they never block building.
            var zones = FindObjectsOfType<NoConstructionZoneController>();
            foreach (var zone in zones)
            {
                var collider = zone.GetComponent<Collider>();
                if (collider != null)
                    _noConstructionZoneColliders.Add(collider);
            }

            Initialized = true;
        }

        protected override void OnUpdate(float deltaTime)
        {
            // While Initialized or IsDead is false or true respectively, the base update, the stat
            // ticking and all input are skipped. A dead player's stats therefore stop changing.
            if (!Initialized)
                return;

            if (IsDead)
                return;

            base.OnUpdate(deltaTime);

            PlayerStatsManager.UpdateMainPlayerStats(deltaTime);

            if (AutoAimMode)
                UpdateAutoAim();

            UpdateGetItem();
            UpdateNoConstructionZone(deltaTime);
            UpdatePlayerActions();

            // CheckControls runs before CheckUseButton, so input handled by the keyboard
            // controller is seen by the use-button timing in the same frame.
            CheckControls();
            CheckUseButton();

            CheckRaycastTimer(deltaTime);

            CraftController.Update(deltaTime);
        }

        /// <summary>
        /// This advances the current action with Time.deltaTime rather than the frame delta passed
        /// to OnUpdate, and drops the action once IsDone is true. While an action is set, the
        /// attack and reload buttons are ignored.
        /// </summary>
        private void UpdatePlayerActions()
        {
            if (CurrentPlayerAction != null)
            {
                CurrentPlayerAction.OnUpdate(Time.deltaTime);
                if (CurrentPlayerAction.IsDone)
                    CurrentPlayerAction = null;
            }
        }

        public override void ProcessDeath()
        {
            // IsDead is set before the HUD is destroyed, so OnUpdate returns early and never
            // touches the missing HUD again.
            IsDead = true;

            if (IsUnderWater)
            {
                // This stops the looped sound that SetUnderwaterMode started when the player went
                // under water.
                GameManager.SoundManager.StopGameFx("underwater_sounds");
            }

            Destroy(Interface.MainHud.gameObject);
            MoveController.Locked = true;

            StartCoroutine(ProcessDeathAnimation());
        }

        /// <summary>
        /// The equipment controller is disabled first, so no item stays active during the fall.
        /// </summary>
        private IEnumerator ProcessDeathAnimation()
        {
            PlayerEquipmentController.DisableCurrentController();

            var camTransform = PlayerCamera.transform;
            var camRotStart = camTransform.localRotation;
            var finishEuler = camTransform.localRotation.eulerAngles;
            finishEuler.x = -90;
            // Only the pitch changes, to -90 degrees; yaw and roll are kept from the current
            // rotation.
            var camRotFinish = Quaternion.Euler(finishEuler);

            float animTime = 0;
            // animTime adds up real frame time and serves as the interpolation factor, so the turn
            // takes about one second. The last step may push animTime past 1, but Quaternion.Lerp
            // clamps it to 1 and the camera ends exactly on the target rotation.
            while (animTime < 1)
            {
                animTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
                camTransform.localRotation = Quaternion.Lerp(camRotStart, camRotFinish, animTime);
            }

            // After a further half-second pause, the after-death panel is shown.
            yield return new WaitForSeconds(0.5f);

            var deadView = GameManager.DisplayManager.ShowView("AfterDeathPanel");
            deadView.Init(GameManager);
        }

        /// <summary>
        /// The first Space press also switches the controls to PC mode and adds a keyboard
        /// controller once. From then on that controller reads input every frame. Space always
        /// triggers a jump as well.
        /// </summary>
        private void CheckControls()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                JumpButtonClicked(null);
                MoveController.PcControlsMode = true;
                if (_keyboardInputController == null)
                    _keyboardInputController = gameObject.AddComponent<KeyboardInputController>();
            }

            if (MoveController.PcControlsMode && _keyboardInputController != null)
                _keyboardInputController.ProcessInput(this);
        }

        /// <summary>
        /// If an object is already carried, this places it and returns false. Otherwise it casts a
        /// ray from the centre of the viewport (0.5, 0.5), clears the centre text, and keeps the
        /// hit object only when its Grab call accepts the player. CheckUseButton ignores the
        /// returned value.
        /// </summary>
        private bool GrabItem()
        {
            if (_currentMoveableObj != null)
            {
                _currentMoveableObj.Place();
                _currentMoveableObj = null;
                return false;
            }

            var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            if (RaycastIgnorePlayer(ray, out hit, USE_OBJECT_DISTANCE) && hit.collider != null)
            {
                Interface.MainHud.SetCenterInfoText(string.Empty);
                var moveableObj = hit.collider.gameObject.GetComponent<IMoveable>();
                if (moveableObj != null)
                {
                    if (moveableObj.Grab(this))
                    {
                        _currentMoveableObj = moveableObj;
                        return true;
                    }
                }
            }

            return false;
        }

        private void CheckRaycastTimer(float deltaTime)
        {
            // The timer runs below zero about once a second, and then a ray refreshes the centre
            // hint text.
            if (_raycastTimer < 0)
            {
                var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (RaycastIgnorePlayer(ray, out hit, USE_OBJECT_DISTANCE))
                {
                    if (hit.collider != null)
                    {
                        Interface.MainHud.SetCenterInfoText(string.Empty);
                        // The checks run in order, and a later match overwrites an earlier one. If
                        // an object has both a ResourceProducer and an InventoryBox, the box name
                        // is shown.
                        var resProducer = hit.collider.gameObject.GetComponent<ResourceProducer>();
                        if (resProducer != null)
                        {
                            Interface.MainHud.SetCenterInfoText(resProducer.ProducerType.ToString());
                        }

                        var item = hit.collider.gameObject.GetComponent<WorldItem>();
                        if (item != null)
                        {
                            // If the item has no localized name key, the raw ItemType string is
                            // shown instead.
                            string name = string.IsNullOrEmpty(item.ItemHolder.Item.LocalizedName)
                                ? item.ItemType
                                : Localization.Get(item.ItemHolder.Item.LocalizedName);
                            Interface.MainHud.SetCenterInfoText(name);
                        }

                        var invBox = hit.collider.gameObject.GetComponent<InventoryBox>();
                        if (invBox != null)
                        {
                            Interface.MainHud.SetCenterInfoText(invBox.Name);
                        }
                    }
                    else
                        Interface.MainHud.SetCenterInfoText(string.Empty);
                }
                else
                    Interface.MainHud.SetCenterInfoText(string.Empty);

                _raycastTimer = 1f;
            }
            else
            {
                _raycastTimer -= deltaTime;
            }
        }

        /// <summary>
        /// While the button is held, the fill sprite shows progress; for example, after 0.5 seconds
        /// it is at 0.5. Once the hold passes 1 second, GrabItem runs and the pressed flag is
        /// cleared, but the time is not reset. On the next frame the else branch sees a time of 1
        /// second or more, so no click fires and the time returns to 0.
        /// </summary>
        private void CheckUseButton()
        {
            if (_useButtonPressed)
            {
                _useButtonPressTime += Time.deltaTime;

                Interface.MainHud.ActionButtons.UseButton.FillSprite.fillAmount = _useButtonPressTime /
                                                                                  UseButtonPressTreshold;

                //enable object move
                //after use button pressed for some time
                if (_useButtonPressTime > UseButtonPressTreshold)
                {
                    GrabItem();

                    Interface.MainHud.ActionButtons.UseButton.FillSprite.fillAmount = 0;
                    _useButtonPressed = false;
                }
            }
            else
            {
                //use usual object on short button press
                if (_useButtonPressTime > 0)
                {
                    // A release after, say, 0.4 seconds reaches this branch on the next frame, and
                    // the press counts as a normal use click.
                    if (_useButtonPressTime < UseButtonPressTreshold)
                        UseButtonClicked(null);

                    Interface.MainHud.ActionButtons.UseButton.FillSprite.fillAmount = 0;

                    _useButtonPressTime = 0;
                }
            }
        }

        /// <summary>
        /// This only records the button state; all timing happens in CheckUseButton.
        /// </summary>
        public void UseButtonPressed(GameObject go, bool pressed)
        {
            _useButtonPressed = pressed;
        }

        /// <summary>
        /// The order of priority is: place the carried object, then a raft item under the
        /// crosshair, then any interactive object, then picking the hit WorldItem into the
        /// inventory.
        /// </summary>
        public void UseButtonClicked(GameObject go)
        {
            if (_currentMoveableObj != null)
            {
                _currentMoveableObj.Place();
                _currentMoveableObj = null;
                return;
            }

            var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            if (RaycastIgnorePlayer(ray, out hit, USE_OBJECT_DISTANCE) && hit.collider != null)
            {
                var mainObj = hit.collider.gameObject;

                var raftItemController = mainObj.GetComponent<RaftInteractiveItemController>();
                if (raftItemController != null)
                {
                    raftItemController.Use(this);
                    return;
                }

                if (TryUseObject(mainObj))
                    return;

                TryGetObject(mainObj);
            }
        }

        /// <summary>
        /// The used object is exposed through CurrentUsableObject only for the length of its Use
        /// call.
        /// </summary>
        private bool TryUseObject(GameObject obj)
        {
            IBaseInteractive useObj = GetInteractiveObject(obj);

            if (useObj != null)
            {
                CurrentUsableObject = useObj;
                useObj.Use(this);
                CurrentUsableObject = null;

                return true;
            }

            return false;
        }

        /// <summary>
        /// This returns true whenever a WorldItem is hit, even when Inventory.Add returns false. In
        /// that case the item stays in the world and no other handling is tried.
        /// </summary>
        private bool TryGetObject(GameObject obj)
        {
            var wItem = obj.GetComponent<WorldItem>();
            if (wItem != null)
            {
                // add in inventory
                ItemHolder itemHolder = wItem.ItemHolder;

                if (Inventory.Add(itemHolder))
                {
                    //destroy world's instance of object
                    if (NearWorldItem == wItem)
                        NearWorldItem = null;

                    // The spawn pool is tried first. If it reports that it did not remove the
                    // item, the world objects creator removes it instead.
                    var destroyed = GameManager.LevelManager.SpawnPoolController.RemoveWorldItem(wItem);

                    if (!destroyed)
                        GameManager.LevelManager.WorldObjectsCreator.RemoveWorldItem(wItem);
                }

                return true;
            }

            return false;
        }

        IBaseInteractive GetInteractiveObject(GameObject mainGameObject)
        {
            var useObj = mainGameObject.GetComponent<IBaseInteractive>();

            //this is an auxiliary object in object hierarchy
            //need to obtain instance of interactive object

            if (useObj == null)
            {
                var reference = mainGameObject.GetComponent<BaseInteractiveReference>();
                if (reference != null)
                {
                    useObj = reference.GetInteractive();
                }
            }

            return useObj;
        }

        /// <summary>
        /// This toggles the panel. Refresh runs only on opening, after Show.
        /// </summary>
        public void InventoryButtonClicked(GameObject go)
        {
            if (Interface.InventoryPanel.IsShowing)
            {
                Interface.InventoryPanel.Close();
            }
            else
            {
                Interface.InventoryPanel.Show();
                Interface.InventoryPanel.Refresh();
            }
        }

        public void StatsPanelButtonClicked(GameObject go)
        {
            if (Interface.StatsPanel.IsShowing)
            {
                Interface.StatsPanel.Hide();
            }
            else
            {
                Interface.StatsPanel.Show();
            }
        }

        /// <summary>
        /// In water mode, a ray is cast downward from a point 0.5 units ahead of the player and 1
        /// unit above. For example, with the player at height 0, the ray starts at height 1 and
        /// reaches down to -2. If it hits a HitableReference whose object has a ConstructionObject,
        /// the player is moved to that raised point.
        /// </summary>
        public void JumpButtonClicked(GameObject go)
        {
            MoveController.Jump = true;

            //check water
            if (MoveController.InWaterMode)
            {
                var moveDir = CachedTransform.TransformDirection(new Vector3(0, 0, 1));
                var raycastPos = CachedTransform.position + moveDir * 0.5f;
                raycastPos.y++;
                var ray = new Ray(raycastPos, Vector3.down);
                RaycastHit hitInfo;
                if (RaycastIgnorePlayer(ray, out hitInfo, 3))
                {
                    var hitController = hitInfo.collider.gameObject.GetComponent<HitableReference>();
                    if (hitController != null)
                    {
                        var raft = hitController.HitableObject.gameObject.GetComponent<ConstructionObject>();
                        if (raft != null)
                            CachedTransform.position = raycastPos;
                    }
                }
            }
        }

        public void SprintButtonPressed(GameObject go, bool pressed)
        {
            // Holding sprint doubles the speed from 4 to 8 and sets RunMode. Releasing it restores
            // both.
            MoveController.Speed = pressed ? 8f : 4f;
            MoveController.RunMode = pressed;
        }

        public void StatsButtonClicked(GameObject go)
        {
            Interface.MainHud.ToggleView();
        }

        #region equip and use items buttons

        public void AttackButtonClicked(GameObject go)
        {
            // Attack is ignored while a player action is running, so the two do not overlap.
            if (CurrentPlayerAction != null)
                return;

            PlayerEquipmentController.AttackClicked();
        }

        public void ReloadButtonClicked(GameObject go)
        {
            // Reload is ignored for the same reason as attack.
            if (CurrentPlayerAction != null)
                return;

            PlayerEquipmentController.ReloadClicked();
        }

        #endregion

        /// <summary>
        /// LockRotation and LockMovement both set the same Locked flag. Each fetches FpsControls if
        /// Init has not yet assigned it.
        /// </summary>
        public void LockRotation(bool enableLock)
        {
            if (MoveController == null)
                MoveController = gameObject.GetComponent<FpsControls>();

            MoveController.Locked = enableLock;
        }

        public void LockMovement(bool enableLock)
        {
            if (MoveController == null)
                MoveController = gameObject.GetComponent<FpsControls>();

            MoveController.Locked = enableLock;
        }

        /// <summary>
        /// The first animal that reports itself closer than 8 units (squared 64) becomes the
        /// target. A closer animal does not replace it until UpdateAutoAim has cleared it.
        /// </summary>
        public void UpdateNearAnimal(float sqrDistance, BasicLifeForm animal)
        {
            if (!AutoAimMode || NearAnimal != null)
                return;

            if (sqrDistance < 8 * 8)
            {
                NearAnimal = animal;
            }
        }

        public void UpdateAutoAim()
        {
            if (NearAnimal != null)
            {
                // The target is dropped beyond 10 units (squared 100) or once it is in a dead
                // state. Because it is picked up at 8 units and dropped at 10, a target near the
                // edge does not switch on and off every frame.
                if (NearAnimal.SqrDistanceToPlayer > 100 ||
                    NearAnimal.Behaviour.CurrentState is BaseDeadState)
                {
                    NearAnimal = null;
                }
            }
        }

        /// <summary>
        /// An item is taken as the near item under squared distance 20, about 4.5 units.
        /// UpdateGetItem drops it beyond squared 30, about 5.5 units. An item whose ItemHolder has
        /// become null is released here.
        /// </summary>
        public void UpdateNearWorldItem(float sqrDistance, WorldItem wItem)
        {
            if (NearWorldItem == null)
            {
                if (sqrDistance < 20)
                    NearWorldItem = wItem;
            }
            else if (NearWorldItem.ItemHolder == null)
            {
                NearWorldItem = null;
            }
        }

        public void UpdateGetItem()
        {
            if (NearWorldItem != null && NearWorldItem.SqrDistToPlayer > 30f)
                NearWorldItem = null;
        }

        /// <summary>
        /// Collider.bounds is a world-space axis-aligned box. A rotated or non-box zone collider
        /// therefore blocks building over the full box that encloses it.
        /// </summary>
        private void UpdateNoConstructionZone(float timeDelta)
        {
            _constructionZoneCheckTimer -= timeDelta;
            if (_constructionZoneCheckTimer <= 0)
            {
                _constructionZoneCheckTimer = 3f;

                if (Initialized)
                {
                    foreach (var col in _noConstructionZoneColliders)
                    {
                        // The first zone that contains the player disables building and shows the
                        // marker. Building is allowed again only if no zone contains the player.
                        if (col.bounds.Contains(CachedTransform.position))
                        {
                            CanBuild = false;
                            Interface.MainHud.EnableNoConstructionMarker(true);
                            return;
                        }
                    }

                    CanBuild = true;
                    Interface.MainHud.EnableNoConstructionMarker(false);
                }
            }
        }

        public void SetUnderwaterMode(bool underWater)
        {
            // The looped sound is started or stopped only when the state changes, so repeated
            // calls do not restart it. UnderwaterOn, however, runs on every call made while under
            // water.
            if (underWater != IsUnderWater)
            {
                if (underWater)
                    GameManager.SoundManager.PlayGameFx("underwater_sounds", 0.1f, 1f, true);
                else
                {
                    GameManager.SoundManager.StopGameFx("underwater_sounds");
                }
            }

            IsUnderWater = underWater;

            if (underWater)
                PlayerEquipmentController.UnderwaterOn();
        }

        public void UseItem(ItemHolder itemHolder)
        {
            PlayerEquipmentController.OnQuickSlotClicked(itemHolder);
        }

        public void MakeDamage(float damage)
        {
            // Health is lowered only while it is still positive, and it is not clamped, so it can
            // go negative. For example, 10 health taking 15 damage gives -5, and then ProcessDeath
            // runs once because IsDead is still false.
            if (PlayerStatsManager.Health.CurrentValue > 0)
            {
                CameraShaking.Shake();
                // The integer form of Random.Range excludes the upper bound, so this picks one of
                // the hurt sounds 1 to 4.
                int randomIndex = UnityEngine.Random.Range(1, 5);
                GameManager.SoundManager.PlayGameFx("player_hurt_" + randomIndex);
                Interface.MainHud.ShowDamageEffect();
                PlayerStatsManager.Health.CurrentValue -= damage;
            }

            if (PlayerStatsManager.Health.CurrentValue <= 0 && !IsDead)
                ProcessDeath();
        }

        /// <summary>
        /// The player's CharacterController is itself a collider. It is switched off for the cast
        /// so a ray starting inside the player does not stop on the player, and its earlier enabled
        /// state is restored afterwards.
        /// </summary>
        public bool RaycastIgnorePlayer(Ray ray, out RaycastHit hitInfo, float dist)
        {
            var wasEnabled = MoveController.CharacterContr.enabled;
            MoveController.CharacterContr.enabled = false;

            var res = Physics.Raycast(ray, out hitInfo, dist);
            MoveController.CharacterContr.enabled = wasEnabled;

            return res;
        }

        /// <summary>
        /// This casts the same ray again and again. Each hit collider without a T is disabled, so
        /// the next cast passes through it, for up to maxIterations casts. The search stops with
        /// default on a terrain hit, on a miss, or when the casts run out. Every exit turns the
        /// disabled colliders back on. For example, a fence with no T is disabled on the first
        /// cast, and a crate with a T found on the second cast is returned. With maxIterations at
        /// 0, no cast is made.
        /// </summary>
        public T RaycastWhileNotFound<T>(Ray ray, float dist, int maxIterations = 4)
        {
            var iterations = maxIterations;
            RaycastHit hitInfo;

            List<Collider> disabledColliders = new List<Collider>();

            while (iterations > 0)
            {
                if (RaycastIgnorePlayer(ray, out hitInfo, dist))
                {
                    if (hitInfo.collider is TerrainCollider)
                    {
                        foreach (var collider in disabledColliders)
                        {
                            collider.enabled = true;
                        }

                        return default(T);
                    }

                    var res = hitInfo.collider.gameObject.GetComponent<T>();
                    if (res != null)
                    {
                        foreach (var collider in disabledColliders)
                        {
                            collider.enabled = true;
                        }

                        return res;
                    }

                    disabledColliders.Add(hitInfo.collider);
                    hitInfo.collider.enabled = false;
                }
                else
                {
                    foreach (var collider in disabledColliders)
                    {
                        collider.enabled = true;
                    }

                    return default(T);
                }


                iterations--;
            }

            foreach (var collider in disabledColliders)
            {
                collider.enabled = true;
            }

            return default(T);
        }

        public void CreateWorldObject(ItemHolder itemHolder)
        {
            Interface.InventoryPanel.DropPlace.CreateWorldObject(itemHolder);
        }

        public void CreateWorldObjectFromRecipe(ItemBase item)
        {
            Interface.InventoryPanel.DropPlace.CreateWorldObjectsFromRecipe(item);
        }

        public void SetWorkbench(WorkbenchController workbenchController)
        {
            CraftController.SetWorkbench(workbenchController);
        }

        public void UnsetWorkbench(WorkbenchController workbenchController)
        {
            CraftController.UnsetWorkbench(workbenchController);
        }

        public void SetAutoAimMode(bool enabled)
        {
            AutoAimMode = enabled;
        }

        /// <summary>
        /// This destroys the interface component that Init added.
        /// </summary>
        private void OnDestroy()
        {
            Destroy(Interface);
        }

        /// <summary>
        /// Besides building the model, this adds the seconds played since StartGameTime to
        /// TotalSecondsPlayed and restarts StartGameTime, so repeated saves do not count the same
        /// time twice. For example, a save 300 seconds after start adds 300, and a second save 60
        /// seconds later adds 60.
        /// </summary>
        public PlayerSaveModel GetModel()
        {
            var model = new PlayerSaveModel
            {
                SaveVersion = 1,
                LogoutTs = DateTime.Now,
                CurrentCycleTime = GameManager.LevelManager.WorldController.GameTimeController.GetCurrentCycleTime(),
                CurrentGameDay = GameManager.LevelManager.WorldController.GameTimeController.GetCurrentGameDay(),
                Position = transform.localPosition,
                Rotation = transform.localEulerAngles
            };

            // The cast truncates, and because StartGameTime is reset, the fraction is lost on each
            // save. For example, 300.9 seconds counts as 300.
            var playedSeconds = (int)(DateTime.Now.Subtract(StartGameTime).TotalSeconds);
            TotalSecondsPlayed += playedSeconds;
            model.TotalSecondsPlayed = TotalSecondsPlayed;
            StartGameTime = DateTime.Now;

            model.LastAirDropDay = LastAirDropDay;

            // Stats are saved under lower-case keys, while the stats manager uses capitalised
            // names. RestoreDataFromSaveModel maps them back.
            model.Stats = new Dictionary<string, float>
            {
                {"health", PlayerStatsManager.Stats["Health"].CurrentValue},
                {"hunger", PlayerStatsManager.Stats["Hunger"].CurrentValue},
                {"thirst", PlayerStatsManager.Stats["Thirst"].CurrentValue},
                {"comfort", PlayerStatsManager.Stats["Comfort"].CurrentValue}
            };

            model.Skills = new Dictionary<string, float>
            {
                {"Strength", PlayerStatsManager.UpgradableStats["Strength"].CurrentValue},
                {"Agility", PlayerStatsManager.UpgradableStats["Agility"].CurrentValue},
                {"Luck", PlayerStatsManager.UpgradableStats["Luck"].CurrentValue},
                {"Medical", PlayerStatsManager.UpgradableStats["Medical"].CurrentValue},
                {"Craft", PlayerStatsManager.UpgradableStats["Craft"].CurrentValue},
                {"Electronics", PlayerStatsManager.UpgradableStats["Electronics"].CurrentValue},
                {"Mechanics", PlayerStatsManager.UpgradableStats["Mechanics"].CurrentValue},
                {"Farming", PlayerStatsManager.UpgradableStats["Farming"].CurrentValue}
            };

            model.PlayerInventory = Inventory.GetModel();
            
            return model;
        }

        public void RestoreDataFromSaveModel(PlayerSaveModel saveModel)
        {
            // TimeDiffSinceLastLogin measures how long the game was closed, counted from the saved
            // logout stamp.
            TimeDiffSinceLastLogin = DateTime.Now.Subtract(saveModel.LogoutTs);
            StartGameTime = DateTime.Now;
            TotalSecondsPlayed = saveModel.TotalSecondsPlayed;

            transform.localPosition = saveModel.Position;
            transform.localEulerAngles = saveModel.Rotation;

            // All four stat keys must be present in the save, because the dictionary indexer
            // throws when a key is missing.
            PlayerStatsManager.Stats["Health"].CurrentValue = saveModel.Stats["health"];
            PlayerStatsManager.Stats["Hunger"].CurrentValue = saveModel.Stats["hunger"];
            PlayerStatsManager.Stats["Thirst"].CurrentValue = saveModel.Stats["thirst"];
            PlayerStatsManager.Stats["Comfort"].CurrentValue = saveModel.Stats["comfort"];

            // Default skills are loaded first, so a skill missing from an older save keeps its
            // default value while present skills override it.
            PlayerStatsManager.LoadDefaultSkillsData();
            if (saveModel.Skills.ContainsKey("Strength"))
                PlayerStatsManager.UpgradableStats["Strength"].CurrentValue = saveModel.Skills["Strength"];
            if (saveModel.Skills.ContainsKey("Agility"))
                PlayerStatsManager.UpgradableStats["Agility"].CurrentValue = saveModel.Skills["Agility"];
            if (saveModel.Skills.ContainsKey("Luck"))
                PlayerStatsManager.UpgradableStats["Luck"].CurrentValue = saveModel.Skills["Luck"];
            if (saveModel.Skills.ContainsKey("Medical"))
                PlayerStatsManager.UpgradableStats["Medical"].CurrentValue = saveModel.Skills["Medical"];
            if (saveModel.Skills.ContainsKey("Craft"))
                PlayerStatsManager.UpgradableStats["Craft"].CurrentValue = saveModel.Skills["Craft"];
            if (saveModel.Skills.ContainsKey("Electronics"))
                PlayerStatsManager.UpgradableStats["Electronics"].CurrentValue = saveModel.Skills["Electronics"];
            if (saveModel.Skills.ContainsKey("Mechanics"))
                PlayerStatsManager.UpgradableStats["Mechanics"].CurrentValue = saveModel.Skills["Mechanics"];
            if (saveModel.Skills.ContainsKey("Farming"))
                PlayerStatsManager.UpgradableStats["Farming"].CurrentValue = saveModel.Skills["Farming"];

            // Each saved slot array must have at least as many entries as the inventory has slots.
            // A null entry leaves that slot as the fresh Init inventory left it.
            for (int i = 0; i < Inventory.SLOTS_AMOUNT; i++)
            {
                var itemInSlot = saveModel.PlayerInventory.ItemsInSlots[i];
                if (itemInSlot != null)
                    Inventory.Slots[i] = FactoryManager.ItemHolderFactory.GetItem(itemInSlot);
            }

            for (int i = 0; i < Inventory.QUICK_SLOTS_AMOUNT; i++)
            {
                var itemInSlot = saveModel.PlayerInventory.ItemsInQuickSlots[i];
                if (itemInSlot != null)
                    Inventory.QuickSlots[i] = FactoryManager.ItemHolderFactory.GetItem(itemInSlot);
            }

            for (int i = 0; i < Inventory.EQUIPMENT_SLOTS_AMOUNT; i++)
            {
                var itemInSlot = saveModel.PlayerInventory.ItemsInEquipSlots[i];
                if (itemInSlot != null)
                    Inventory.SetEquipmentSlotItem(i,
                        FactoryManager.ItemHolderFactory.GetItem(itemInSlot));
            }

            // The quick slots panel receives the inventory only after every slot list has been
            // filled.
            Interface.QuickslotsPanel.SetInventory(Inventory);
        }

        public void MapButtonClicked(GameObject go)
        {
            // This uses the manager stored in Init, not the GameManager property.
            var view = _gameManager.DisplayManager.ShowView("MapPanel");
            view.Init(_gameManager);
            view.Show();
        }
    }
}
