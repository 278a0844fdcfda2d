/*
 * Plays the player through the example level scene with Host, which advances simulated time (Run
 * for seconds, Frame for one frame) and feeds presses, clicks and keys to HUD objects. The tests
 * cover stats, eating, tools, the use button, carrying boxes, movement, damage and death, respawn,
 * auto aim, where building is allowed, the centre hint and save and restore. Start, Spawn,
 * PressUse and ClickSlot are shared helpers. Most tests end by checking that Host.Errors is empty.
 * The asserted positions depend on the scene's layout: the raft near the origin, the sea around it
 * and the spawn point facing +z.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Characters;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.ZoneSystem;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.PlayerItems.ItemControllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayerTests
    {
        // The spawn point faces +z; the crosshair ray runs at the camera's height (1.9).
        static readonly Vector3 Ahead = new Vector3(1.5f, 1.5f, 3.2f);

        /// <summary>
        /// Every call loads the scene again and returns its player. The out parameter gives the
        /// GameManager to tests that need LevelManager or DisplayManager.
        /// </summary>
        static PlayerViewController Start(out GameManager gm)
        {
            gm = Example.LevelScene.Load();
            return gm.LevelManager.Player;
        }

        static PlayerViewController Start() => Start(out _);

        /// <summary>
        /// Instantiates the prefab by resource path and then moves it to a world position.
        /// </summary>
        static GameObject Spawn(string prefab, Vector3 position)
        {
            var go = GameResourcesManager.InstantiateFromReference(prefab);
            go.transform.position = position;
            return go;
        }

        // A short press of the HUD's use button.
        static void PressUse(PlayerViewController p)
        {
            // The button is held for 0.1 s, well under the roughly 1 s hold that grabs a box (see
            // HoldingUseGrabsBoxAndNextUsePlacesIt). The Frame after release lets the release be
            // handled.
            var button = p.Interface.MainHud.ActionButtons.UseButton.gameObject;
            Host.Press(button, true);
            Host.Run(0.1f);
            Host.Press(button, false);
            Host.Frame();
        }

        /// <summary>
        /// With no object of that name, the ?. chain gives null, and == true turns that into false.
        /// </summary>
        static bool Playing(string fx) => GameObject.Find(fx)?.GetComponent<AudioSource>().isPlaying == true;

        /// <summary>
        /// Clicks the HUD's slot view i, which acts on whatever Inventory.QuickSlots[i] holds.
        /// </summary>
        static void ClickSlot(PlayerViewController p, int i) => Host.Click(p.Interface.QuickslotsPanel.QuickSlots[i].gameObject);

        [Fact]
        public void StatsFallOverTimeDrainHealthRegenerateAndKill()
        {
            var p = Start();
            var s = p.PlayerStatsManager;
            // From a full 3000, hunger falls about 3.33 per second, so 10 s leaves about 2966.7.
            // Thirst falls about 5 per second, to about 2950.
            Host.Run(10);
            Assert.InRange(s.Hunger.CurrentValue, 2966, 2967.5f);
            Assert.InRange(s.Thirst.CurrentValue, 2949, 2951);

            // Far below the surface the player is underwater, and O2 falls about 4 per second: 100
            // becomes about 88 after 3 s. Back at y 0 it refills to 100 within 2 s.
            p.transform.position = new Vector3(30, -20, 30);
            Host.Run(3);
            Assert.True(p.IsUnderWater);
            Assert.InRange(s.O2Level.CurrentValue, 87, 89);
            p.transform.position = new Vector3(30, 0, 30);
            Host.Run(2);
            Assert.False(p.IsUnderWater);
            Assert.Equal(100, s.O2Level.CurrentValue);

            // Empty hunger alone takes about 1 health in 3 s.
            s.Hunger.CurrentValue = 0;
            Host.Run(3);
            Assert.InRange(s.Health.CurrentValue, 98.9f, 99.1f);

            s.Hunger.CurrentValue = 3000;
            s.Health.CurrentValue = 10;
            s.Medical.CurrentValue = 600; // cap 600 / 1200 * 40 = 20
            Host.Run(5);
            Assert.InRange(s.Health.CurrentValue, 20, 20.2f);

            // Empty thirst drains the last 0.01 health within a second, which kills the player.
            s.Health.CurrentValue = 0.01f;
            s.Thirst.CurrentValue = 0;
            Host.Run(1);
            Assert.True(p.IsDead);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void QuickSlotClickEatsFoodAndSelectsTools()
        {
            var p = Start();
            var s = p.PlayerStatsManager;
            // The meal adds 40 hunger, takes away 5 thirst and leaves one tincan after use.
            var meal = ItemFood.GetModel(new JSONObject("{\"names\":[\"meal\"],\"effects\":{\"hunger\":40,\"thirst\":-5},\"leave_after_use\":{\"tincan\":1}}"));
            p.Inventory.QuickSlots[0] = new Assets.Scripts.Controllers.World.Base.ItemHolder(meal, 1, 0);
            p.Inventory.QuickSlots[2] = ItemHolderFactory.GetItem("hatchet");
            s.Hunger.CurrentValue = 1000;

            ClickSlot(p, 0);
            // The slot held a single meal, so eating it empties the slot and puts the tincan in
            // the inventory.
            Assert.Equal(1040, s.Hunger.CurrentValue);
            // A precision of 0 compares after rounding, so the small thirst loss during the frames
            // is ignored.
            Assert.Equal(2995, s.Thirst.CurrentValue, 0);
            Assert.Null(p.Inventory.QuickSlots[0]);
            Assert.Equal(1, p.Inventory.GetAmountResourceByName("tincan"));

            // A tool slot equips the tool instead of using it up, and marks that HUD slot as
            // active. A tincan selects the glass controller.
            ClickSlot(p, 2);
            Assert.IsType<RaftHatchetController>(p.PlayerEquipmentController.GetCurrentItemController());
            Assert.Same(p.Interface.QuickslotsPanel.QuickSlots[2], p.Interface.QuickslotsPanel.ActiveSlot);
            p.Inventory.QuickSlots[3] = ItemHolderFactory.GetItem("tincan");
            ClickSlot(p, 3);
            Assert.IsType<RaftGlassItemController>(p.PlayerEquipmentController.GetCurrentItemController());
            Host.Frame();
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void UseButtonUsesDeviceOpensBoxAndPicksUpItem()
        {
            var p = Start(out var gm);
            // The light is placed in front of the spawn point, under the crosshair, and a use
            // switches its Light on.
            var light = Spawn("Prefabs/Devices/light", new Vector3(1.5f, 1f, 3.2f));
            PressUse(p);
            Assert.True(light.GetComponentInChildren<Light>().enabled);
            // Each Destroy is followed by a Frame so the object is gone before the next use aims.
            Object.Destroy(light);
            Host.Frame();

            // Using the box opens the inventory panel with the box panel bound to the box's own
            // Inventory. Clicking the inventory button closes it and unlocks movement.
            var box = Spawn("Prefabs/Devices/wood_box", Ahead).GetComponent<InventoryBox>();
            PressUse(p);
            var panel = p.Interface.InventoryPanel;
            Assert.True(panel.IsShowing);
            Assert.True(panel.InventoryBoxPanel.gameObject.activeSelf);
            Assert.Same(box.Inventory, panel.InventoryBoxPanel.Slots[0].Inventory);
            Host.Click(p.Interface.MainHud.InventoryButton);
            Assert.False(p.MoveController.Locked);
            Object.Destroy(box.gameObject);
            Host.Frame();

            // The item is placed at camera height just ahead, and the Frame lets it appear before
            // the use; the use picks up all 3 wood.
            gm.LevelManager.WorldObjectsCreator.CreateWorldItem(ItemHolderFactory.GetItem("wood", 3), new Vector3(1.5f, 1.9f, 3f), Vector3.zero);
            Host.Frame();
            PressUse(p);
            Assert.Equal(3, p.Inventory.GetAmountResourceByName("wood"));
            Assert.Null(Object.FindObjectOfType<WorldItem>());

            // Hatchets are added until Add returns false, meaning the inventory is full. The hook
            // then can't be picked up and stays in the world.
            while (p.Inventory.Add(ItemHolderFactory.GetItem("hatchet"))) { }
            gm.LevelManager.WorldObjectsCreator.CreateWorldItem(ItemHolderFactory.GetItem("hook"), new Vector3(1.5f, 1.9f, 3f), Vector3.zero);
            Host.Frame();
            PressUse(p);
            Assert.NotNull(Object.FindObjectOfType<WorldItem>());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HoldingUseGrabsBoxAndNextUsePlacesIt()
        {
            var p = Start();
            var box = Spawn("Prefabs/Devices/wood_box", Ahead);
            var button = p.Interface.MainHud.ActionButtons.UseButton;
            Host.Press(button.gameObject, true);
            Host.Run(0.5f);
            // Half of the roughly 1 s hold fills the ring to about 0.5. The remaining 0.6 s
            // completes the grab, which parents the box to the carry point, resets the fill and
            // opens no panel.
            Assert.InRange(button.FillSprite.fillAmount, 0.45f, 0.55f);
            Host.Run(0.6f);
            Host.Press(button.gameObject, false);
            Host.Frame();
            Assert.Same(p.CarryObjectPoint.transform, box.transform.parent);
            Assert.Equal(0, button.FillSprite.fillAmount);
            Assert.False(p.Interface.InventoryPanel.IsShowing);

            // Looking 45 degrees down at the raft, whose top is at 0.1, the box stands on it.
            p.MoveController.LookInput = new Vector2(0, -1);
            // The look input is cleared before the use so the aim stays where the 0.5 s turn left
            // it.
            Host.Run(0.5f);
            p.MoveController.LookInput = Vector2.zero;
            PressUse(p);
            Assert.Null(box.transform.parent);
            // Placing the box turns its collider back on, with its bottom resting on the raft top
            // at 0.1.
            Assert.True(box.GetComponent<Collider>().enabled);
            Assert.InRange(box.GetComponent<Collider>().bounds.min.y, 0.09f, 0.11f);

            // Over the sea, with only water in reach, it is not stood on the water.
            Host.Press(button.gameObject, true);
            Host.Run(1.1f);
            Host.Press(button.gameObject, false);
            Host.Frame();
            // At the raft's -z edge, facing 180 degrees, the crosshair points out over the water.
            p.transform.position = new Vector3(1.5f, 1.1f, -1.2f);
            p.transform.eulerAngles = new Vector3(0, 180, 0);
            PressUse(p);
            Assert.Null(box.transform.parent);
            Assert.True(box.GetComponent<Collider>().bounds.min.y > 0.5f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PanelButtonsToggleAndOpenInventoryLocks()
        {
            var p = Start();
            var hud = p.Interface.MainHud;
            p.Inventory.QuickSlots[0] = ItemHolderFactory.GetItem("grilled_fish");
            // While the inventory is open, movement is locked and a slot click does not eat, so
            // the fish stays. Once the inventory is closed, the same click eats it.
            Host.Click(hud.InventoryButton);
            Assert.True(p.Interface.InventoryPanel.IsShowing);
            Assert.True(p.MoveController.Locked);
            Assert.Equal(MainHudMode.Inventory, hud.CurrentMode);
            ClickSlot(p, 0);
            Assert.NotNull(p.Inventory.QuickSlots[0]);

            Host.Click(hud.InventoryButton);
            Assert.False(p.Interface.InventoryPanel.IsShowing);
            Assert.Equal(MainHudMode.Simple, hud.CurrentMode);
            Assert.True(hud.ActionButtons.gameObject.activeSelf);
            ClickSlot(p, 0);
            Assert.Null(p.Inventory.QuickSlots[0]);
            var start = p.transform.position;
            p.MoveController.MoveInput = new Vector2(0, 1);
            Host.Run(0.25f);
            // Walking speed is 4, so 0.25 s moves about 1 unit forward.
            Assert.InRange(p.transform.position.z - start.z, 0.9f, 1.1f);

            Host.Click(hud.StatsPanelButton);
            Assert.True(p.Interface.StatsPanel.IsShowing);
            // The Frame between the two clicks lets the stats panel finish opening before it is
            // toggled shut.
            Host.Frame();
            Host.Click(hud.StatsPanelButton);
            Assert.False(p.Interface.StatsPanel.IsShowing);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void JumpSprintSwimAndUnderwater()
        {
            var p = Start();
            var hud = p.Interface.MainHud;
            // The wait lets the player settle on the ground before the height before the jump is
            // read.
            Host.Run(0.5f);
            var y = p.transform.position.y;
            Host.Click(hud.ActionButtons.JumpButton);
            Host.Run(0.2f);
            Assert.True(p.transform.position.y > y + 0.5f);
            Host.Run(1);

            // Holding sprint doubles the speed from 4 to 8, so 0.25 s covers about 2 units.
            // Releasing it brings the speed back to 4.
            Host.Press(hud.ActionButtons.SprintButton, true);
            Assert.Equal(8, p.MoveController.Speed);
            var start = p.transform.position;
            p.MoveController.MoveInput = new Vector2(0, 1);
            Host.Run(0.25f);
            Assert.InRange(p.transform.position.z - start.z, 1.9f, 2.1f);
            Host.Press(hud.ActionButtons.SprintButton, false);
            Assert.Equal(4, p.MoveController.Speed);
            p.MoveController.MoveInput = Vector2.zero;

            // In the water beside the raft's edge, facing it: jump climbs onto the foundation.
            p.transform.position = new Vector3(0, -0.5f, -2f);
            Host.Frame();
            Assert.True(p.MoveController.InWaterMode);
            Host.Click(hud.ActionButtons.JumpButton);
            Host.Run(0.5f);
            // The climb ends on top of the foundation at about 1.1, the height other tests use for
            // standing on the raft.
            Assert.InRange(p.transform.position.y, 1.05f, 1.15f);

            p.Inventory.QuickSlots[0] = ItemHolderFactory.GetItem("hatchet");
            ClickSlot(p, 0);
            // Going underwater with the hatchet in hand switches to the empty controller and
            // starts the underwater sound. Surfacing stops the sound.
            p.transform.position = new Vector3(30, -10, 30);
            Host.Run(0.2f);
            Assert.True(p.IsUnderWater);
            Assert.True(Playing("underwater_sounds"));
            Assert.IsType<EmptyItemController>(p.PlayerEquipmentController.GetCurrentItemController());
            p.transform.position = new Vector3(30, 0, 30);
            Host.Frame();
            Assert.False(p.IsUnderWater);
            Assert.False(Playing("underwater_sounds"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DamageHurtsAndDeathTiltsCameraAndShowsPanel()
        {
            var p = Start(out var gm);
            var pivot = p.MoveController.CameraPivot;
            var rest = pivot.localPosition;
            // 30 damage takes health from 100 to 70, shakes the camera pivot and creates one of
            // the four player_hurt sounds. The pivot is back at rest after 1 s.
            p.MakeDamage(30);
            Host.Frame();
            Assert.Equal(70, p.PlayerStatsManager.Health.CurrentValue);
            Assert.NotEqual(rest, pivot.localPosition);
            Assert.True(Enumerable.Range(1, 4).Any(i => GameObject.Find("player_hurt_" + i) != null));
            Host.Run(1);
            Assert.Equal(rest, pivot.localPosition);

            // 80 damage is more than the 70 left, so the player dies. After 2 s the pivot is
            // pitched to 270 degrees and the after-death panel is showing.
            p.MakeDamage(80);
            Assert.True(p.IsDead);
            Host.Run(2);
            Assert.Equal(270, pivot.localRotation.eulerAngles.x, 1);
            Assert.True(gm.DisplayManager.ShowView("AfterDeathPanel").IsShowing);
            // Once the player is dead, stats stop changing, so hunger holds its value over the
            // next second.
            var hunger = p.PlayerStatsManager.Hunger.CurrentValue;
            Host.Run(1);
            Assert.Equal(hunger, p.PlayerStatsManager.Hunger.CurrentValue);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void RespawnMovesToRespawnPositionOnceInTwoMinutes()
        {
            var p = Start();
            p.transform.position = new Vector3(20, 0, 20);
            p.RespawnController.Respawn();
            // The first respawn moves the player to the RespawnPosition object. A second call
            // straight after leaves the player where it was put.
            Assert.Equal(GameObject.Find("RespawnPosition").transform.position, p.transform.position);
            p.transform.position = new Vector3(20, 0, 20);
            p.RespawnController.Respawn();
            Assert.Equal(new Vector3(20, 0, 20), p.transform.position);
        }

        [Fact]
        public void AutoAimTargetsNearAnimalAndDropsFarOrDead()
        {
            var p = Start(out var gm);
            // The predator is built by hand: a NavZone whose single waypoint is its own transform,
            // and an Animator and NavigationAgent added before the PredatorAnimal, which is then
            // initialised with the game manager.
            var habitat = new GameObject("Habitat").AddComponent<NavZone>();
            habitat.Waypoints = new[] { habitat.transform };
            var go = new GameObject("Predator");
            go.AddComponent<Animator>();
            go.AddComponent<NavigationAgent>();
            var animal = go.AddComponent<PredatorAnimal>();
            animal.Habitat = habitat;
            go.transform.position = new Vector3(1.5f, 1f, 7f);
            animal.Init(gm);
            p.SetAutoAimMode(true);
            Host.Run(0.2f);
            // With auto aim on, the animal at z 7 becomes the target. At z 13 the target is
            // dropped, and back at z 7 it is taken again.
            Assert.Same(animal, p.NearAnimal);

            go.transform.position = new Vector3(1.5f, 1f, 13f);
            Host.Run(0.2f);
            Assert.Null(p.NearAnimal);

            go.transform.position = new Vector3(1.5f, 1f, 7f);
            Host.Run(0.2f);
            Assert.Same(animal, p.NearAnimal);
            // With health 0 the animal is dropped as a target even though it is still in range.
            animal.Health = 0;
            Host.Run(0.2f);
            Assert.Null(p.NearAnimal);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void NoBuildZoneForbidsBuildingAndShowsMarker()
        {
            var p = Start();
            var marker = p.Interface.MainHud.NoConstructionMarker;
            Host.Run(1.1f);
            // Building is allowed at the spawn. At (60, 0, 0) it is refused and the
            // no-construction marker shows. Back on the raft, both return to their first state.
            Assert.True(p.CanBuild);
            p.transform.position = new Vector3(60, 0, 0);
            Host.Run(3);
            Assert.False(p.CanBuild);
            Assert.True(marker.activeSelf);
            p.transform.position = new Vector3(1.5f, 1.1f, 1.5f);
            Host.Run(3);
            Assert.True(p.CanBuild);
            Assert.False(marker.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CentreHintNamesWhatTheCrosshairHolds()
        {
            var p = Start(out var gm);
            var label = p.Interface.MainHud.CenterInfoLabel;
            var box = Spawn("Prefabs/Devices/wood_box", Ahead);
            Host.Run(1.1f);
            // The label shows the box's name, then the localized item name once a world item is
            // under the crosshair, and an empty string once nothing is.
            Assert.Equal("Wooden box", label.text);
            Object.Destroy(box);
            gm.LevelManager.WorldObjectsCreator.CreateWorldItem(ItemHolderFactory.GetItem("wood", 3), new Vector3(1.5f, 1.9f, 3f), Vector3.zero);
            Host.Run(1.1f);
            Assert.Equal(Localization.Get("item-wood"), label.text);
            Object.Destroy(Object.FindObjectOfType<WorldItem>().gameObject);
            Host.Run(1.1f);
            Assert.Equal("", label.text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SpaceJumpsAndKeysDriveThePlayer()
        {
            var p = Start();
            Host.Run(0.5f);
            var start = p.transform.position;
            // A key press switches the move controller to PC controls, and Space makes the player
            // jump.
            Host.PressKey(KeyCode.Space);
            Host.Run(0.2f);
            Assert.True(p.MoveController.PcControlsMode);
            Assert.True(p.transform.position.y > start.y + 0.5f);
            Host.Run(1);

            start = p.transform.position;
            Host.HoldKey(KeyCode.W);
            Host.Run(0.5f);
            Host.ReleaseKey(KeyCode.W);
            Host.Frame();
            Assert.InRange(p.transform.position.z - start.z, 1.9f, 2.1f);

            Host.PressKey(KeyCode.I);
            Host.Frame();
            Assert.True(p.Interface.InventoryPanel.IsShowing);
            Host.PressKey(KeyCode.I);
            Host.Frame();
            Assert.False(p.Interface.InventoryPanel.IsShowing);
            start = p.transform.position;
            Host.HoldKey(KeyCode.S);
            Host.Run(0.5f);
            Host.ReleaseKey(KeyCode.S);
            Assert.InRange(start.z - p.transform.position.z, 1.9f, 2.1f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SaveModelRestoresOnNewPlayer()
        {
            var p = Start();
            // Position, rotation, stats, inventory, a quick slot and an equipment slot are all set
            // so each one can be checked after restoring.
            p.transform.position = new Vector3(2, 1.1f, 2.5f);
            p.transform.eulerAngles = new Vector3(0, 45, 0);
            p.PlayerStatsManager.Hunger.CurrentValue = 1234;
            p.PlayerStatsManager.Health.CurrentValue = 55;
            p.PlayerStatsManager.Luck.CurrentValue = 42;
            p.Inventory.Add(ItemHolderFactory.GetItem("wood", 7));
            p.Inventory.QuickSlots[2] = ItemHolderFactory.GetItem("hatchet");
            p.Inventory.SetEquipmentSlotItem(1, ItemHolderFactory.GetItem("bandage", 2));
            var model = p.GetModel();
            // With Farming removed from the saved skills, the restored player keeps its default
            // Farming of 10.
            model.Skills.Remove("Farming");

            // The restore goes into a fresh scene load, so none of the values can carry over from
            // the first player.
            var restored = Start();
            restored.RestoreDataFromSaveModel(model);
            Assert.Equal(new Vector3(2, 1.1f, 2.5f), restored.transform.position);
            Assert.Equal(45, restored.transform.eulerAngles.y, 3);
            Assert.Equal(1234, restored.PlayerStatsManager.Hunger.CurrentValue);
            Assert.Equal(55, restored.PlayerStatsManager.Health.CurrentValue);
            Assert.Equal(42, restored.PlayerStatsManager.Luck.CurrentValue);
            Assert.Equal(10, restored.PlayerStatsManager.Farming.CurrentValue);
            Assert.Equal(7, restored.Inventory.GetAmountResourceByName("wood"));
            Assert.Equal("hatchet", restored.Inventory.QuickSlots[2].Item.Names[0]);
            // The quick-slot HUD shows the restored hatchet only after a frame has run.
            Host.Frame();
            Assert.Equal("hatchet", restored.Interface.QuickslotsPanel.QuickSlots[2].ItemHolder.Item.Names[0]);
            Assert.Equal(2, restored.Inventory.EquipmentSlots[1].Amount);
            Assert.Empty(Host.Errors);
        }

        // Rules of the stats the player's update runs: two empty needs both drain health, and a
        // drain stops low health from regenerating.
        [Theory]
        [InlineData(0, 0, 100, 0, 3, 98)]
        [InlineData(0, 3000, 10, 600, 3, 9)]
        public void StatRulesDrainAndRegenerate(float hunger, float thirst, float health, float medical, float seconds, float expected)
        {
            // Row 1: both needs empty take 2 health in 3 s, from 100 to 98. Row 2: hunger alone is
            // empty, so the Medical cap of 20 is ignored and health falls from 10 to 9.
            var s = Start().PlayerStatsManager;
            s.Hunger.CurrentValue = hunger;
            s.Thirst.CurrentValue = thirst;
            s.Health.CurrentValue = health;
            s.Medical.CurrentValue = medical;
            s.UpdateMainPlayerStats(seconds);
            Assert.Equal(expected, s.Health.CurrentValue, 3);
            // Hunger falls 3.33 per second and stays at 0 once empty.
            Assert.Equal(hunger > 0 ? hunger - 3.33f * seconds : 0, s.Hunger.CurrentValue, 3);
        }

        [Fact]
        public void StatRulesClampEffectsAndLevelSkills()
        {
            var s = Start().PlayerStatsManager;
            s.Hunger.CurrentValue = 2990;
            // UpdateStat gives 1 when a rise is cut off at the maximum (2990 + 25 becomes 3000)
            // and -1 when a fall is cut off at 0 (3 - 5 becomes 0). A change that stays in range
            // gives 0.
            Assert.Equal(1, s.Hunger.UpdateStat(25));
            Assert.Equal(3000, s.Hunger.CurrentValue);
            s.Health.CurrentValue = 3;
            Assert.Equal(-1, s.Health.UpdateStat(-5));
            Assert.Equal(0, s.Health.CurrentValue);
            Assert.Equal(0, s.Comfort.UpdateStat(-5));

            s.Thirst.CurrentValue = 1;
            // Starting from 1, one timed update leaves thirst at -4, and the next leaves it at 0.
            s.Thirst.UpdateStatTimed(1);
            Assert.Equal(-4, s.Thirst.CurrentValue);
            s.Thirst.UpdateStatTimed(1);
            Assert.Equal(0, s.Thirst.CurrentValue);

            // A bandage adds 1.25 Medical. 400 Agility points reach level 1. At level 4, 600 more
            // points bring the value to 1000, and progress to the maximum reads 1.
            s.ItemUsed((ItemConsumable)ItemBasePool.GetItem("bandage"));
            Assert.Equal(1.25f, s.Medical.CurrentValue);
            s.Agility.AddPoints(400);
            Assert.Equal(1, s.Agility.CurrentLevel);
            s.Agility.CurrentLevel = 4;
            s.Agility.AddPoints(600);
            Assert.Equal(1000, s.Agility.CurrentValue);
            Assert.Equal(1, s.Agility.GetProgressToMax());
        }

        // Tools, tin cans and ground-placed items are selected in ToolsTests; an item with
        // no controller leaves the hands as they are.
        [Fact]
        public void EquipmentSelectsControllerByItem()
        {
            var p = Start();
            var holder = ItemHolderFactory.GetItem("wood");
            // Wood has no item controller, so the hands stay empty and the held amount is not used
            // up.
            p.UseItem(holder);
            Assert.IsType<EmptyItemController>(p.PlayerEquipmentController.GetCurrentItemController());
            Assert.Equal(1, holder.Amount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void EquipmentRulesUnderwaterAndBackToPrevious()
        {
            var p = Start();
            var eq = p.PlayerEquipmentController;
            var hatchet = ItemHolderFactory.GetItem("hatchet");
            // After the hatchet and then the hook, going back to the previous item restores the
            // hatchet controller with the same holder instance. Selecting the hatchet again keeps
            // it, and null empties the hands.
            p.UseItem(hatchet);
            p.UseItem(ItemHolderFactory.GetItem("hook"));
            eq.BackToPreviousItem();
            Assert.IsType<RaftHatchetController>(eq.GetCurrentItemController());
            Assert.Same(hatchet, eq.GetCurrentItemController().SelectedItem);
            p.UseItem(hatchet);
            Assert.Same(hatchet, eq.GetCurrentItemController().SelectedItem);
            p.UseItem(null);
            Assert.IsType<EmptyItemController>(eq.GetCurrentItemController());

            // Underwater the hatchet can't be selected, so using it leaves the empty controller
            // and CanSelectItem reports false.
            p.transform.position = new Vector3(30, -10, 30);
            Host.Run(0.1f);
            p.UseItem(hatchet);
            Assert.IsType<EmptyItemController>(eq.GetCurrentItemController());
            Assert.False(eq.CanSelectItem(hatchet));
            Assert.Empty(Host.Errors);
        }
    }
}
