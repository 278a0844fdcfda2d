/*
 * Drives the player's hand items through the HUD quick slots and action buttons in a loaded level.
 * These include the hook, hatchet, fishing rods, tin can, building hammer, placed objects, melee,
 * firearms, farming and car. Each test then checks item state, inventory, animator flags and
 * construction hp. Items are selected either by clicking a quick slot, which leaves the choice of
 * controller to the equipment, or by Equip. Equip attaches a controller of a chosen type to a
 * named rig and reaches the equipment's private setter by reflection. Stand sets the player's
 * position, body turn and camera pitch so each aim at raft, sea or ground is repeatable.
 */
using System.Linq;
using System.Reflection;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.MultiplayerWorld;
using Assets.Scripts.Models.PlayerItems;
using Assets.Scripts.Models.PlayerItems.HandsControllers;
using Assets.Scripts.Models.PlayerItems.ItemControllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ToolsTests
    {
        static PlayerViewController Player(GameManager gm) => gm.LevelManager.Player;

        /// <summary>Puts the item in a quick slot and clicks that slot on the HUD.</summary>
        static ItemHolder Select(PlayerViewController p, int slot, string name, int amount = 1)
        {
            // The holder is written straight into the quick slot array and then selected by a HUD
            // click; it is returned so callers can follow its amount.
            var holder = ItemHolderFactory.GetItem(name, amount);
            p.Inventory.QuickSlots[slot] = holder;
            Host.Click(p.Interface.QuickslotsPanel.QuickSlots[slot].gameObject);
            Host.Frame();
            return holder;
        }

        static void Attack(PlayerViewController p) => Host.Click(p.Interface.MainHud.ActionButtons.AttackButton);

        static BaseItemController Current(PlayerViewController p) => p.PlayerEquipmentController.GetCurrentItemController();

        /// <summary>Stands the player at a spot of the raft, turned by yaw and looking down by pitch.</summary>
        static void Stand(PlayerViewController p, float x, float z, float yaw, float pitch)
        {
            // A height of 1.1 is within the 1 to 1.2 band the start test finds the player standing
            // at; yaw turns the body, and pitch tilts only the camera pivot, with positive values
            // looking down.
            p.transform.position = new Vector3(x, 1.1f, z);
            p.transform.rotation = Quaternion.Euler(0, yaw, 0);
            p.MoveController.CameraPivot.localRotation = Quaternion.Euler(pitch, 0, 0);
        }

        /// <summary>
        /// Squared distance under 1e-4 means within 0.01 units; the actual vector is printed on
        /// failure.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).sqrMagnitude < 1e-4f, actual.ToString());

        /// <summary>
        /// The index is into the serialized list, where entry 0 is the starting foundation with no
        /// parent.
        /// </summary>
        static float Hp(GameManager gm, int piece) => gm.LevelManager.ConstructionManager.GetSerializedConstructionObjects()[piece].Hp;

        /// <summary>
        /// Selects the item as the equipment would: adds the controller beside the equipment's own,
        /// initializes its rig and makes it current (SetCurrentItemController is private).
        /// </summary>
        static T Equip<T>(PlayerViewController p, BaseHandsController hands, ItemHolder item) where T : BaseItemController
        {
            var equipment = p.PlayerEquipmentController;
            // The order is fixed: the rig is initialized, the controller is made current, and only
            // then is it told its item; the car passes a null item.
            hands.Initialize();
            var controller = equipment.transform.Find("ItemControllers").gameObject.AddComponent<T>();
            controller.Initialize(p.GameManager, hands);
            // If no such private method exists, GetMethod returns null and the Invoke call throws.
            typeof(PlayerEquipmentController).GetMethod("SetCurrentItemController", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(equipment, new object[] { controller });
            controller.ItemWasSelected(item);
            return controller;
        }

        static T Rig<T>(PlayerViewController p, string name) where T : BaseHandsController =>
            p.MoveController.CameraPivot.Find("Hands/" + name).GetComponent<T>();

        [Fact]
        public void Hook_FliesToWaterAndReelsInFloatingItem()
        {
            var p = Player(Example.LevelScene.Load());
            Select(p, 0, "hook");
            var hook = Assert.IsType<RaftHookController>(Current(p));
            var hookObject = ((RaftNoHands)p.PlayerEquipmentController.RaftHookHands).Weapon.transform;

            // The throw starts the forward flight, and while the hook is out, selecting another
            // slot keeps the hook current.
            Attack(p);
            Assert.Equal(HookState.FlyForward, hook.HookState);
            Select(p, 1, "hatchet");
            Assert.Same(hook, Current(p));
            // After 1.5 s the hook rests at its end point, more than 15 units out in z and near
            // sea level.
            Host.Run(1.5f);
            Assert.Equal(HookState.EndPoint, hook.HookState);
            var end = hookObject.position;
            Assert.True(end.z > 15 && end.y < 0.3f, end.ToString());

            // Wood dropped at the end point is drawn to within 0.1 of it in a second, while the
            // hook itself stays put.
            var wood = Object.Instantiate(Resources.Load<GameObject>("Prefabs/SwimmingItems/wood"));
            wood.transform.position = end;
            wood.GetComponent<SwimmingItemController>().Initialize();
            Host.Run(1);
            Assert.Equal(end, hookObject.position);
            Assert.True((wood.transform.position - end).sqrMagnitude < 0.01f);

            // A second attack reels in: within 3 s the hook is back under WeaponPlacer, the wood
            // is in the inventory and destroyed, and the hatchet can be selected.
            Attack(p);
            Host.Run(3);
            Assert.Equal(HookState.InHand, hook.HookState);
            Assert.Same(p.PlayerEquipmentController.RaftHookHands.transform.Find("WeaponPlacer"), hookObject.parent);
            Assert.Equal(1, p.Inventory.GetAmountResourceByName("wood"));
            Assert.True(wood == null);
            Select(p, 1, "hatchet");
            Assert.IsType<RaftHatchetController>(Current(p));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Hatchet_HitsPieceAndHarvestsGrownTree()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            Select(p, 0, "hatchet");
            // Looking 70 degrees down from the raft centre aims at the foundation underfoot.
            Stand(p, 0, 0, 0, 70);
            Attack(p);
            Assert.True(((RaftNoHands)p.PlayerEquipmentController.RaftHatchetHands).WeaponAnimation.IsPlaying("attack"));
            // The blow lands between 0.2 and 0.7 s after the attack: hp goes from 100 to 90.
            Host.Run(0.2f);
            Assert.Equal(100, Hp(gm, 0));
            Host.Run(0.5f);
            Assert.Equal(90, Hp(gm, 0));

            var bed = GameResourcesManager.InstantiateFromReference("Prefabs/Devices/tree_garden_bed").GetComponent<RaftInteractiveTreeGardenBed>();
            bed.transform.position = new Vector3(0, 0.1f, 1.5f);
            p.Inventory.Add(ItemHolderFactory.GetItem("palm_seed"));
            bed.Use(p);
            bed.SetProgressAmount(1);
            Host.Frame();
            // With a grown palm 1.5 ahead, a 30-degree look hits the palm instead of the floor:
            // one coconut, and the foundation stays at 90.
            Stand(p, 0, 0, 0, 30);
            Attack(p);
            Host.Run(0.7f);
            Assert.Equal(1, p.Inventory.GetAmountResourceByName("coconut"));
            Assert.Equal(90, Hp(gm, 0));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FishingRod_LandsFishOnlyWithinBiteWindow()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            var fishes = gm.LevelManager.FishSpawnController;
            // Facing -x from x = -1, the same stance the tin can uses to reach water, the rod is
            // cast; before any cast the rod's last in-water point has y 0.
            Stand(p, -1, 0, -90, 0);
            Select(p, 0, "fishing_rod");
            var rod = Assert.IsType<RaftFishingRodController>(Current(p));
            var anim = ((RaftNoHands)p.PlayerEquipmentController.RaftFishingRodHands).WeaponAnimation;
            Assert.Equal(0, rod.PrevInWaterPos.y);

            // Wait for a bite with a fish near; bites without one are pulled out of.
            for (int i = 0; i < 3000 && !(anim.IsPlaying("fish_hooked") && fishes.NearFish != null); i++)
            {
                if (anim.IsPlaying("fish_hooked")) Attack(p);
                Host.Frame();
            }
            Assert.NotNull(fishes.NearFish);
            // Pulling 2.1 s after the bite misses the window: nothing lands, and the fish stays
            // near.
            Host.Run(2.1f);
            Attack(p);
            Host.Run(1.5f);
            Assert.Equal(0, p.Inventory.GetAmountResourceByName("raw_fish"));
            Assert.NotNull(fishes.NearFish);

            // On the next bite, an immediate pull clears NearFish, and the fish reaches the
            // inventory 1.5 s later.
            for (int i = 0; i < 600 && !anim.IsPlaying("fish_hooked"); i++) Host.Frame();
            Attack(p);
            Assert.Null(fishes.NearFish);
            Host.Run(1.5f);
            Assert.Equal(1, p.Inventory.GetAmountResourceByName("raw_fish"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TinCan_ScoopsSeaWaterAndDrinksCleanWater()
        {
            var p = Player(Example.LevelScene.Load());
            var glass = (RaftNoHandsGlass)p.PlayerEquipmentController.RaftGlassHands;
            Stand(p, -1, 0, -90, 50);
            Select(p, 0, "tincan");
            Assert.IsType<RaftGlassItemController>(Current(p));
            // Scooping turns the quick slot's item into raw water and switches the glass model
            // from empty to salt water.
            Attack(p);
            Assert.Equal("tincan_raw_water", p.Inventory.QuickSlots[0].Item.Names[0]);
            Assert.True(glass.GlassSaltWater.activeSelf && !glass.GlassEmpty.activeSelf);

            Select(p, 1, "tincan_water");
            Assert.True(glass.GlassCleanWater.activeSelf);
            // Drinking from thirst 50 gives 80, a gain of 30, leaves an empty tincan, clears the
            // slot and empties the hands.
            p.PlayerStatsManager.Thirst.CurrentValue = 50;
            Attack(p);
            Assert.Equal(80, p.PlayerStatsManager.Thirst.CurrentValue);
            Assert.Equal(1, p.Inventory.GetAmountResourceByName("tincan"));
            Assert.Null(p.Inventory.QuickSlots[1]);
            Assert.IsType<EmptyItemController>(Current(p));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BuildingHammer_BuildsOnPlacerWithRecipePaid()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            var hud = p.Interface.MainHud;
            var constructions = gm.LevelManager.ConstructionManager;
            // The four wood pay exactly one foundation, whose recipe the catalogue test reads as 4
            // wood.
            var side = constructions.GetConstructionsRoot().transform.Find("wood_foundation(Clone)/Side1");
            p.Inventory.Add(ItemHolderFactory.GetItem("wood", 4));
            Stand(p, 0, 0, -90, 31);
            Select(p, 0, "building_hammer");
            var hammer = Assert.IsType<ConstructionItemController>(Current(p));
            Assert.True(hud.ConstructionPanel.activeSelf && side.gameObject.activeSelf);
            // Repair mode has no template: Rotate does nothing.
            Host.Click(hud.RotateButton);

            Host.Click(hud.ConstructionPanel.transform.Find("Foundation").gameObject);
            // Choosing Foundation on the panel creates the template that the following Rotate acts
            // on.
            Assert.Equal(CurrentConstructionType.Foundation, hammer.GetCurrentConstructionType());

            Host.Click(hud.RotateButton);
            Host.Frame();
            var template = p.PlayerEquipmentController.RaftBuildingHammerHands.InstantiatedWeapon.transform;
            // After one rotation, the template sits on Side1 turned to 90 degrees.
            Near(side.position, template.position);
            Assert.Equal(90, template.eulerAngles.y, 2);

            var zone = GameObject.Find("NoConstructionZone").transform;
            var zoneAt = zone.position;
            // With the no-construction zone moved onto the player, the build is refused: the
            // marker shows and the count stays 4; 3.1 s pass after each move of the zone.
            zone.position = p.transform.position;
            Host.Run(3.1f);
            Attack(p);
            Assert.True(hud.NoConstructionMarker.activeSelf);
            Assert.Equal(4, constructions.GetSerializedConstructionObjects().Count);
            zone.position = zoneAt;
            Host.Run(3.1f);

            // start_raft_3's free side holds start_raft_4: nothing is built there, nothing spent.
            Stand(p, 0, 3, 90, 31);
            Host.Frame();
            Attack(p);
            Assert.Equal(4, constructions.GetSerializedConstructionObjects().Count);
            Assert.Equal(4, p.Inventory.GetAmountResourceByName("wood"));
            Stand(p, 0, 0, -90, 31);
            Host.Frame();

            // Back at Side1, the build spends all four wood and adds a fifth record at (-3,0,0),
            // turned 90, whose parent is record 0; Side1 then hides.
            Attack(p);
            Assert.Equal(0, p.Inventory.GetAmountResourceByName("wood"));
            var built = constructions.GetSerializedConstructionObjects();
            Assert.Equal(5, built.Count);
            Near(new Vector3(-3, 0, 0), built[4].Position);
            Assert.Equal(90, built[4].Rotation.y, 2);
            Assert.Equal(built[0].Id, built[4].ParentId);
            Assert.False(side.gameObject.activeSelf);

            // With no wood left, the next attack only logs the not-enough-resources key.
            Attack(p);
            Assert.Equal("ui-not_enough_resources_to_craft", hud.LogLabel.text);
            Assert.Equal(5, constructions.GetSerializedConstructionObjects().Count);

            // Clicking the unused third quick slot empties the hands, closes the panel and hides
            // placers such as Side3.
            Host.Click(p.Interface.QuickslotsPanel.QuickSlots[2].gameObject);
            Assert.IsType<EmptyItemController>(Current(p));
            Assert.False(hud.ConstructionPanel.activeSelf);
            Assert.False(constructions.GetConstructionsRoot().transform.Find("wood_foundation(Clone)/Side3").gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void GroundPlacing_PlacesObjectAtTemplateAndSpendsOne()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            Stand(p, -1, 0, -90, 0);
            // Two boxes are held, so one successful placement leaves an amount of 1.
            var holder = Select(p, 0, "wood_box", 2);
            Assert.IsType<GroundplacedItemController>(Current(p));
            // Over the sea the template has no ground: nothing is placed.
            Attack(p);
            Assert.Empty(gm.LevelManager.GroundPlacedItemsController.PlacedObjects);
            Assert.Equal(2, holder.Amount);

            Stand(p, 1.5f, 1.5f, 0, 0);
            Host.Frame();
            var template = p.CarryObjectPoint.GetComponentInChildren<GroundPlacementItemController>().transform;
            // Standing at (1.5, 1.5) facing +z, the template sits 1.5 ahead at (1.5, 0.1, 3).
            Near(new Vector3(1.5f, 0.1f, 3f), template.position);

            Attack(p);
            var box = gm.LevelManager.GroundPlacedItemsController.PlacedObjects.Single();
            Near(template.position, box.transform.position);
            // The placed box's InventoryBox must be registered among the interactive objects.
            Assert.Contains(box.GetComponent<InventoryBox>(), WorldObjectsPool.InteractiveObjectsPool.Values);
            Assert.Equal(1, holder.Amount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Melee_HitsWithMaterialSoundAndShowsHp()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            var hands = Rig<MeleeHandsController>(p, "Melee");
            Equip<MeleeItemController>(p, hands, ItemHolderFactory.GetItem("crowbar"));
            // The crowbar model becomes the first child of the weapon placer, and the rig starts
            // idle.
            Assert.Equal("crowbar(Clone)", hands.WeaponPlacer.transform.GetChild(0).name);
            Assert.True(hands.GetComponent<Animator>().GetBool("BaseIdle"));

            // Looking 80 degrees up, the swing meets nothing: swing_air plays and hit_wood does
            // not.
            Stand(p, 0, 0, 0, -80);
            Attack(p);
            Assert.True(hands.GetComponent<Animator>().GetBool("Attack"));
            Host.Run(0.7f);
            Assert.NotNull(GameObject.Find("swing_air"));
            Assert.Null(GameObject.Find("hit_wood"));

            Stand(p, 0, 0, 0, 70);
            Attack(p);
            Host.Run(0.7f);
            Assert.NotNull(GameObject.Find("hit_wood"));
            // Looking down, the crowbar plays hit_wood, logs -1/100 and removes one foundation,
            // leaving three serialized.
            Assert.Equal("-1/100", p.Interface.MainHud.LogLabel.text);
            Assert.Equal(3, gm.LevelManager.ConstructionManager.GetSerializedConstructionObjects().Count);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData(typeof(PistolItemController), "Pistol", "pistol", 1.5f, 75)]
        [InlineData(typeof(RifleItemController), "Rifle", "rifle", 3f, 40)]
        public void Firearm_ShootsEmptyClicksAndReloads(System.Type controller, string rig, string gun, float reloadTime, float hpAfterShot)
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            var hands = Rig<BaseHandsController>(p, rig);
            // Equip is generic, so the controller type from the inline data is bound with
            // MakeGenericMethod and invoked by reflection.
            var equip = typeof(ToolsTests).GetMethod("Equip", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(controller);
            var holder = ItemHolderFactory.GetItem(gun);
            equip.Invoke(null, new object[] { p, hands, holder });
            var animator = hands.GetComponent<Animator>();
            var gunObject = hands.WeaponPlacer.GetComponentInChildren<Assets.Scripts.Controllers.WeaponControllers.GunController>();
            Assert.Equal(MainHudMode.Weapon, p.Interface.MainHud.CurrentMode);
            Stand(p, 0, 0, 0, 70);

            Attack(p);
            // An empty magazine plays gun_empty and does not set ShotSingle.
            Assert.NotNull(GameObject.Find("gun_empty"));
            Assert.False(animator.GetBool("ShotSingle"));

            p.Inventory.Add(ItemHolderFactory.GetItem(gun + "_ammo", 12));
            Host.Click(p.Interface.MainHud.ActionButtons.ReloadButton);
            Assert.True(animator.GetBool("Reload"));
            // The magazine is still 0 at 0.1 s before reloadTime and full at 0.1 s after; for the
            // pistol, MaxAmmo is 8, so 12 - 8 = 4 rounds stay in the inventory.
            Host.Run(reloadTime - 0.1f);
            Assert.Equal(0, holder.AmmoAmount);
            Host.Run(0.2f);
            int max = ((Assets.Scripts.Models.Items.ItemFirearm)holder.Item).MaxAmmo;
            Assert.Equal(max, holder.AmmoAmount);
            Assert.Equal(12 - max, p.Inventory.GetAmountResourceByName(gun + "_ammo"));

            Attack(p);
            Assert.True(animator.GetBool("ShotSingle"));
            Assert.True(gunObject.ShotEffect.activeSelf);
            Assert.Equal(max - 1, holder.AmmoAmount);
            // One shot spends a round and lowers foundation 0 from 100 to 75 with the pistol (its
            // 25 damage) or to 40 with the rifle.
            Assert.Equal(hpAfterShot, Hp(gm, 0));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Farming_PlantsOnlyOnGround()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            Stand(p, -1, 0, -90, 0);
            var holder = Select(p, 0, "potato_patch");
            // The quick slot's own holder is selected again on the no-hands rig with a farming
            // controller.
            Equip<FarmingItemController>(p, p.PlayerEquipmentController.NoHands, holder);
            var template = p.CarryObjectPoint.GetComponentInChildren<FarmingPlacementController>();
            Host.Frame();
            // Over the sea the template is not ready, and an attack plants nothing.
            Assert.False(template.IsReady);
            Attack(p);
            Assert.Empty(gm.LevelManager.FarmingManager.PlacedObjects);

            Stand(p, 1.5f, 1.5f, 0, 0);
            Host.Frame();
            Assert.True(template.IsReady);
            Attack(p);
            // On the raft, the patch lands at (1.5,0.1,3); the single holder is used up and the
            // hands go empty.
            Near(new Vector3(1.5f, 0.1f, 3f), gm.LevelManager.FarmingManager.PlacedObjects.Single().transform.position);
            Assert.Null(p.Inventory.QuickSlots[0]);
            Assert.IsType<EmptyItemController>(Current(p));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Car_SwitchesHudToCarMode()
        {
            var p = Player(Example.LevelScene.Load());
            var hud = p.Interface.MainHud;
            // Car mode hides the attack button, and emptying the hands shows it again.
            Equip<CarItemController>(p, p.PlayerEquipmentController.NoHands, null);
            Assert.Equal(MainHudMode.Car, hud.CurrentMode);
            Assert.False(hud.ActionButtons.AttackButton.activeSelf);
            p.PlayerEquipmentController.SetEmptyHands();
            Assert.True(hud.ActionButtons.AttackButton.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OlderRod_ShowsFishOnWidgetAndLandsNearFish()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            var fishes = gm.LevelManager.FishSpawnController;
            var widget = p.Interface.MainHud.FishingWidget;
            Stand(p, -1, 0, -90, 0);
            Equip<RodItemController>(p, p.PlayerEquipmentController.RaftFishingRodHands, ItemHolderFactory.GetItem("fishing_rod"));
            Host.Frame();
            // Equipping this rod shows the widget without a fish sprite.
            Assert.True(widget.gameObject.activeSelf);
            Assert.False(widget.FishSprite.enabled);
            Attack(p);

            // The cast waits up to 1500 frames for a fish within squared distance 2 of the rod.
            for (int i = 0; i < 1500 && !(fishes.NearFish != null && fishes.NearFish.SqrDistToFishingRod < 2); i++) Host.Frame();
            Assert.True(widget.FishSprite.enabled);
            // The sprite's x must lie between -100 and -100 + 200 × 2 / 9, about -55.6.
            Assert.InRange(widget.FishSprite.transform.localPosition.x, -100, -100 + 200 * 2 / 9f);
            Assert.Equal(0, p.Inventory.GetAmountResourceByName("raw_fish"));
            Attack(p);
            Host.Run(1.5f);
            Assert.Equal(1, p.Inventory.GetAmountResourceByName("raw_fish"));

            // Stepping onto the raft hides the widget within 0.1 s.
            Stand(p, 1.5f, 1.5f, 0, 0);
            Host.Run(0.1f);
            Assert.False(widget.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData("Bow", "BaseIdle Shot - Show Run -")]
        [InlineData("Empty", "BaseIdle Attack - - Run -")]
        [InlineData("Melee", "BaseIdle Attack - - Run -")]
        [InlineData("Pistol", "BaseIdle ShotSingle Reload - Run -")]
        [InlineData("Rifle", "BaseIdle ShotSingle Reload - Run -")]
        [InlineData("Rod", "BaseIdle Pull - Show Run FishBite")]
        public void HandRigs_PlayTheirTriggers(string rig, string triggers)
        {
            var p = Player(Example.LevelScene.Load());
            var hands = Rig<BaseHandsController>(p, rig);
            var animator = hands.GetComponent<Animator>();
            var names = triggers.Split(' ');
            hands.Initialize();
            string last = null;
            for (int type = 0; type < names.Length; type++)
            {
                // Each index is cast to HandsAnimationType in order; a '-' keeps the previous
                // flag, and only the last named flag may be true. For Pistol, type 2 sets Reload,
                // type 3 keeps it, and type 4 switches to Run.
                hands.SetAnimation((HandsAnimationType)type);
                last = names[type] == "-" ? last : names[type];
                foreach (var name in names.Where(n => n != "-"))
                    Assert.Equal(name == last, animator.GetBool(name));
            }
        }

        [Theory]
        [InlineData("Wall", "Wall1")]
        [InlineData("Pillar", null)]
        public void HammerTemplate_SnapsToFirstPlacerTakingType(string type, string placer)
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            var raft = gm.LevelManager.ConstructionManager.GetConstructionsRoot().transform.Find("wood_foundation(Clone)");
            Stand(p, 0, 0, -90, 31);
            Select(p, 0, "building_hammer");
            Host.Click(p.Interface.MainHud.ConstructionPanel.transform.Find(type).gameObject);
            Host.Frame();
            var template = p.PlayerEquipmentController.RaftBuildingHammerHands.InstantiatedWeapon.transform;
            // A wall snaps to the first foundation's Wall1, while a pillar finds no placer and
            // stays at the carry point; either way Wall1's collider stays enabled.
            Near(placer == null ? p.CarryObjectPoint.transform.position : raft.Find(placer).position, template.position);
            Assert.True(raft.Find("Wall1").GetComponent<Collider>().enabled);
        }

        [Theory]
        [InlineData(8, 5, 8, 5)]
        [InlineData(0, 3, 3, 0)]
        public void FirearmReload_MovesWhatMagazineLacks(int magazine, int reserve, int magazineAfter, int reserveAfter)
        {
            var p = Player(Example.LevelScene.Load());
            var holder = ItemHolderFactory.GetItem("pistol");
            holder.AmmoAmount = magazine;
            p.Inventory.Add(ItemHolderFactory.GetItem("pistol_ammo", reserve));
            // ReloadFinished moves only what the magazine lacks: a full 8 with 5 in reserve stays
            // 8 and 5, and an empty magazine with 3 in reserve takes all 3.
            Equip<PistolItemController>(p, Rig<BaseHandsController>(p, "Pistol"), holder).ReloadFinished();
            Assert.Equal(magazineAfter, holder.AmmoAmount);
            Assert.Equal(reserveAfter, p.Inventory.GetAmountResourceByName("pistol_ammo"));
        }

        [Theory]
        [InlineData(0, 80)]
        [InlineData(-1, 15)]
        public void TinCan_StaysEmptyWithoutWaterWithinFourUnits(float x, float pitch)
        {
            var p = Player(Example.LevelScene.Load());
            // At x 0 looking 80 degrees down, the view meets the raft; at x -1, a 15-degree look
            // finds no water; either way the can stays empty.
            Stand(p, x, 0, -90, pitch);
            Select(p, 0, "tincan");
            Attack(p);
            Assert.Equal("tincan", p.Inventory.QuickSlots[0].Item.Names[0]);
        }

        [Fact]
        public void MeleeTorch_DoesNotSwing()
        {
            var p = Player(Example.LevelScene.Load());
            var hands = Rig<MeleeHandsController>(p, "Melee");
            Equip<MeleeItemController>(p, hands, ItemHolderFactory.GetItem("torch"));
            // A torch in the melee rig starts no player action and leaves Attack unset.
            Attack(p);
            Assert.Null(p.CurrentPlayerAction);
            Assert.False(hands.GetComponent<Animator>().GetBool("Attack"));
        }

        [Fact]
        public void FishSpawner_KeepsFiveFishAroundPlayerAndNoneNearLineOutOfWater()
        {
            var gm = Example.LevelScene.Load();
            var p = Player(gm);
            Select(p, 0, "fishing_rod");
            // Both rounds wait 12 s and then need five fish, each below y 0 and within 24 of the
            // player, with no fish near the rod; before the second round the hands are emptied and
            // the player moves 200 along x.
            for (int move = 0; move < 2; move++)
            {
                Host.Run(12);
                var fishes = Object.FindObjectsOfType<Assets.Scripts.Controllers.World.Underwater.FishController>();
                Assert.Equal(5, fishes.Length);
                Assert.All(fishes, f => Assert.True(f.transform.position.y < 0 && (f.transform.position - p.transform.position).magnitude < 24));
                Assert.Null(gm.LevelManager.FishSpawnController.NearFish);
                p.PlayerEquipmentController.SetEmptyHands();
                p.transform.position = new Vector3(200, 1.1f, 0);
            }
        }
    }
}
