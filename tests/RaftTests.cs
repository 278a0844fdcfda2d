/*
 * Drives the raft devices, floating items and construction pieces in a freshly loaded level scene
 * the way a player would. Items go into the inventory, the HUD use or attack button is pressed,
 * and Host advances time. Then the visible child models, inventory counts and progress are
 * checked. Devices are spawned from their prefabs in front of the main camera, where the use
 * button then acts on them. Construction pieces are built directly on named placers of the
 * starting raft's foundations. Each test loads its own scene and ends by requiring that Host
 * recorded no errors.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MapConstructions;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Raft devices, floating items and construction pieces, in the started game.</summary>
    public class RaftTests
    {
        static PlayerViewController Player(GameManager gm) => gm.LevelManager.Player;

        /// <summary>
        /// The assert stops the calling test at once if the inventory refuses the stack, so later
        /// count checks never run without the item.
        /// </summary>
        static void Give(GameManager gm, string name, int amount = 1) =>
            Assert.True(Player(gm).Inventory.Add(ItemHolderFactory.GetItem(name, amount)));

        /// <summary>
        /// Gives 0 when none of the named resource is held, as the asserts after consumption rely
        /// on.
        /// </summary>
        static int Has(GameManager gm, string name) => Player(gm).Inventory.GetAmountResourceByName(name);

        /// <summary>A device from its prefab, two metres in front of the player's camera.</summary>
        static T Device<T>(string name) where T : Component
        {
            var cam = Camera.main.transform;
            var go = GameResourcesManager.InstantiateFromReference("Prefabs/Devices/" + name);
            // The collider's centre is subtracted so the box's middle, not the prefab's pivot,
            // lands two metres along the camera's forward axis.
            go.transform.position = cam.position + cam.forward * 2f - go.GetComponent<BoxCollider>().center;
            Host.Frame();
            return go.GetComponent<T>();
        }

        /// <summary>A short press of the HUD's use button.</summary>
        static void Use(GameManager gm)
        {
            var button = Player(gm).Interface.MainHud.ActionButtons.UseButton.gameObject;
            // Press and release are split by frames, so the button is down in one frame and up in
            // the next, like a real tap.
            Host.Press(button, true);
            Host.Frame();
            Host.Press(button, false);
            Host.Frame();
        }

        /// <summary>
        /// Reads activeSelf, the child's own flag, so it ignores the parents' state; if no child
        /// has that name, Find returns null and the check throws.
        /// </summary>
        static bool Shown(Component device, string child) => device.transform.Find(child).gameObject.activeSelf;

        [Fact]
        public void Grill_GrillsRawFishThenGivesGrilledFish()
        {
            var gm = Example.LevelScene.Load();
            var grill = Device<RaftInteractiveGrill>("grill");
            // The first press comes with no raw fish held, and the fire must stay unlit.
            Use(gm);
            Assert.False(Shown(grill, "Bonfire"));

            // Two fish are given, but one press loads only one, leaving the other in the
            // inventory.
            Give(gm, "raw_fish", 2);
            Use(gm);
            Assert.Equal(1, Has(gm, "raw_fish"));
            Assert.True(Shown(grill, "Bonfire") && Shown(grill, "RawFish"));
            // Running 29 seconds and then 1.5 more straddles the 30 seconds a fish takes in the
            // grill theory: the grilled model is hidden before and shown after, and the fire and
            // raw model are gone.
            Host.Run(29);
            Assert.False(Shown(grill, "GrilledFish"));
            Host.Run(1.5f);
            Assert.True(Shown(grill, "GrilledFish"));
            Assert.False(Shown(grill, "Bonfire") || Shown(grill, "RawFish"));
            Assert.Equal(1f, grill.GetProgressAmount());

            // One press takes the grilled fish out; the next loads the remaining raw fish and
            // relights the fire.
            Use(gm);
            Assert.Equal(1, Has(gm, "grilled_fish"));
            Assert.False(Shown(grill, "GrilledFish"));
            Use(gm);
            Assert.Equal(0, Has(gm, "raw_fish"));
            Assert.True(Shown(grill, "Bonfire"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SmallGardenBed_GrowsPotatoIntoThree()
        {
            var gm = Example.LevelScene.Load();
            var bed = Device<RaftInteractiveSmallGardenBed>("small_garden_bed");
            var plant = bed.transform.Find("Plant");
            // The starting scale is kept so growth can be read as a ratio of it.
            var scale = plant.localScale;
            Give(gm, "raw_potato");
            Use(gm);
            Assert.Equal(0, Has(gm, "raw_potato"));
            Assert.True(plant.gameObject.activeSelf);
            Host.Run(60);
            // After 60 seconds the plant's x scale is between 0.55 and 0.65 times the scale read
            // before planting.
            Assert.InRange(plant.localScale.x / scale.x, 0.55f, 0.65f);
            // A use before the plant is ripe harvests nothing, and the count stays 0.
            Use(gm);
            Assert.Equal(0, Has(gm, "raw_potato"));
            // 60 + 61 = 121 seconds pass the 120 seconds the progress theory gives this bed; the
            // harvest gives three potatoes and hides the plant.
            Host.Run(61);
            Use(gm);
            Assert.Equal(3, Has(gm, "raw_potato"));
            Assert.False(plant.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TreeGardenBed_GrowsPalmAndHatchetHarvestsIt()
        {
            var gm = Example.LevelScene.Load();
            var bed = Device<RaftInteractiveTreeGardenBed>("tree_garden_bed");
            Give(gm, "palm_seed");
            Use(gm);
            Assert.Equal(0, Has(gm, "palm_seed"));
            Assert.True(Shown(bed, "Palm"));
            // 601 seconds is past the 600 the progress theory gives the tree bed, so progress must
            // read exactly 1.
            Host.Run(601, 0.5f);
            Assert.Equal(1f, bed.GetProgressAmount());

            var player = Player(gm);
            var hatchet = ItemHolderFactory.GetItem("hatchet", 1);
            // The palm is harvested with the hatchet, through the quick slot handler and the
            // attack button, not with the use button.
            player.PlayerEquipmentController.OnQuickSlotClicked(hatchet);
            Host.Frame();
            Host.Click(player.Interface.MainHud.ActionButtons.AttackButton);
            Host.Run(1);
            Assert.Equal(1, Has(gm, "coconut"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WaterPurifier_BoilsRawWaterAndEmptiesHandsAfterLastCan()
        {
            var gm = Example.LevelScene.Load();
            var purifier = Device<RaftInteractiveWaterPurifier>("water_purifier");
            var player = Player(gm);
            Give(gm, "tincan_raw_water");
            Give(gm, "tincan_raw_water");
            // The first occupied slot holding raw water is made the current item, so the use
            // presses act with the can in hand.
            var can = player.Inventory.Slots.First(s => s != null && s.Item.Names.Contains("tincan_raw_water"));
            player.PlayerEquipmentController.OnQuickSlotClicked(can);
            Host.Frame();
            Assert.Same(can, player.PlayerEquipmentController.GetCurrentItemController().SelectedItem);

            // One press loads one can while the second stays selected in hand.
            Use(gm);
            Assert.Equal(1, Has(gm, "tincan_raw_water"));
            Assert.NotNull(player.PlayerEquipmentController.GetCurrentItemController().SelectedItem);
            Assert.True(Shown(purifier, "Bonfire") && Shown(purifier, "TinCan"));
            // After 31 seconds the fire is out, and the next press takes out one clean water can.
            Host.Run(31);
            Assert.False(Shown(purifier, "Bonfire"));
            Use(gm);
            Assert.Equal(1, Has(gm, "tincan_water"));
            Assert.False(Shown(purifier, "TinCan"));

            // Loading the last raw can leaves nothing selected.
            Use(gm);
            Assert.Equal(0, Has(gm, "tincan_raw_water"));
            Assert.Null(player.PlayerEquipmentController.GetCurrentItemController().SelectedItem);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Light_EachUseTogglesIt()
        {
            var gm = Example.LevelScene.Load();
            var device = Device<RaftInteractiveLight>("light");
            var light = device.LightObject;
            Assert.False(light.enabled);
            Use(gm);
            Assert.True(light.enabled);
            Use(gm);
            Assert.False(light.enabled);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Initialize runs before any frame, so the movement checked afterwards starts from the
        /// given position.
        /// </summary>
        static SwimmingItemController Float(string kind, Vector3 position)
        {
            var go = GameResourcesManager.InstantiateFromReference("Prefabs/SwimmingItems/" + kind);
            go.transform.position = position;
            var item = go.GetComponent<SwimmingItemController>();
            item.Initialize();
            return item;
        }

        [Fact]
        public void FloatingItems_DriftAreCaughtAndDestroyed()
        {
            var gm = Example.LevelScene.Load();
            // An item catcher goes on Side1 of the first foundation; the seaweed spawned near the
            // raft is the item it must catch.
            Build(gm, "item_catcher", Placer<ConstructionPartPlacer>(Piece(gm, "start_raft_1"), "Side1"));
            // The destroy trigger sits near the barrel's start, far from the raft.
            var trigger = GameResourcesManager.InstantiateFromReference("Prefabs/SwimmingItems/destroy_trigger");
            trigger.transform.position = new Vector3(-60, 0, 60);

            var wood = Float("wood", new Vector3(40, 0, 0));
            var caught = Float("seaweed", new Vector3(2, 0, -5));
            var lost = Float("barrel", new Vector3(-50, 0, 50));
            Host.Run(1);
            // In one second the wood drifts from (40,0,0) to (39,0,1), one unit in -x and one in
            // +z; after ten seconds in all it is at (30,0,10).
            Assert.True(Vector3.Distance(new Vector3(39, 0, 1), wood.transform.position) < 1e-3f);
            Host.Run(4);
            // A caught item is locked, and its position no longer changes over the next five
            // seconds.
            Assert.True(caught.IsLocked);
            var at = caught.transform.position;
            Host.Run(5);
            Assert.Equal(at, caught.transform.position);
            // Unity's overloaded == treats a destroyed object as null, so this checks that the
            // trigger removed the barrel.
            Assert.True(lost == null);
            Assert.False(wood.IsLocked);
            Assert.True(Vector3.Distance(new Vector3(30, 0, 10), wood.transform.position) < 1e-3f);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Includes inactive children in the search and returns the first piece with the id; First
        /// throws if none matches.
        /// </summary>
        static ConstructionObject Piece(GameManager gm, string id) =>
            gm.LevelManager.ConstructionManager.GetConstructionsRoot().GetComponentsInChildren<ConstructionObject>(true)
                .First(c => c.GetCommonId() == id);

        static T Placer<T>(Component piece, string name) where T : Component => piece.transform.Find(name).GetComponent<T>();

        /// <summary>Builds a piece on a placer the way the building hammer does.</summary>
        static ConstructionObject Build(GameManager gm, string name, ConstructionPartPlacer placer)
        {
            var manager = gm.LevelManager.ConstructionManager;
            var item = (ItemConstruction)ItemBasePool.GetItem(name);
            // Instantiating under the placer with zero offset, identity rotation and unit scale
            // gives the piece the placer's pose. Reparenting to the constructions root then keeps
            // that world pose.
            var go = GameResourcesManager.InstantiateFromReferenceLocal(item.Prefab, placer.gameObject, Vector3.zero, Vector3.one, Quaternion.identity);
            go.transform.parent = manager.GetConstructionsRoot().transform;
            var piece = go.GetComponent<ConstructionObject>();
            piece.Init(manager, item, string.Empty);
            // The placer's owning piece records the new piece before the manager registers it; the
            // later asserts rely on both the parent link and the serialized entry.
            placer.MainObject.Place(piece, placer);
            manager.PlaceObject(piece);
            return piece;
        }

        static ConstructionCustomObject Shelf(ConstructionObject wall)
        {
            // The shelf is placed through the wall, and the object is read back from under the
            // Shelf placer it landed on.
            var placer = Placer<ConstructionCustomPartPlacer>(wall, "Shelf");
            wall.PlaceCustomObject((ItemConstructionCustom)ItemBasePool.GetItem("wood_shelf"), placer);
            return placer.GetComponentInChildren<ConstructionCustomObject>();
        }

        [Fact]
        public void Construction_PlaceHitAndDestroy()
        {
            var gm = Example.LevelScene.Load();
            var manager = gm.LevelManager.ConstructionManager;
            var foundation = Piece(gm, "start_raft_1");
            manager.SetConstructionMode(true);
            Assert.False(Placer<ConstructionPartPlacer>(foundation, "Side0").gameObject.activeSelf);
            var wall0 = Placer<ConstructionPartPlacer>(foundation, "Wall0");
            Assert.True(wall0.gameObject.activeSelf);

            var wall = Build(gm, "wood_wall", wall0);
            var shelf = Shelf(wall);
            // An occupied Wall0 is hidden, the parent links run foundation to wall to shelf, and
            // the shelf placer's collider is off so no second shelf fits.
            Assert.False(wall0.gameObject.activeSelf);
            Assert.Same(foundation, wall.Parent);
            Assert.Same(wall, shelf.Parent);
            Assert.False(Placer<ConstructionCustomPartPlacer>(wall, "Shelf").Collider.enabled);
            // Leaving construction mode hides free placers too; on re-entering, free ones such as
            // Wall1 and the new wall's Ceiling show, while the occupied Wall0 stays hidden.
            manager.SetConstructionMode(false);
            Assert.False(Placer<ConstructionPartPlacer>(foundation, "Wall1").gameObject.activeSelf);
            manager.SetConstructionMode(true);
            Assert.False(wall0.gameObject.activeSelf);
            Assert.True(Placer<ConstructionPartPlacer>(foundation, "Wall1").gameObject.activeSelf);
            Assert.True(Placer<ConstructionPartPlacer>(wall, "Ceiling").gameObject.activeSelf);
            // A destroyed shelf frees its slot for another.
            shelf.Hit(ItemBasePool.GetItem("crowbar"), 1);
            Host.Frame();
            Assert.True(shelf == null);
            Assert.True(Placer<ConstructionCustomPartPlacer>(wall, "Shelf").Collider.enabled);

            // A hatchet hit takes the wall from 80 to 70 whatever the strength argument, as the
            // hit-below-zero theory also shows; one crowbar hit destroys it.
            wall.Hit(ItemBasePool.GetItem("hatchet"), 1);
            Assert.Equal(70f, wall.GetHp());
            wall.Hit(ItemBasePool.GetItem("crowbar"), 1);
            Host.Frame();
            Assert.True(wall == null && shelf == null);
            // The wall's removal frees Wall0 again, and only the four starting foundations stay
            // serialized.
            Assert.True(wall0.gameObject.activeSelf);
            Assert.Equal(4, manager.GetSerializedConstructionObjects().Count);
            Assert.Empty(Host.Errors);
        }

        /// <summary>The records as saved, angles rounded to 0.01 degree (Euler round trips drift).</summary>
        static string Json(List<ConstructionObjectSaveModel> models)
        {
            // The rounding is written back into each model's Rotation, so the caller's list
            // changes too; for example, a y of 179.99997 becomes Round(17999.997) / 100 = 180.
            var array = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var model in models)
            {
                var r = model.Rotation;
                model.Rotation = new Vector3(Mathf.Round(r.x * 100) / 100, Mathf.Round(r.y * 100) / 100, Mathf.Round(r.z * 100) / 100);
                array.Add(model.GetSerializedJson());
            }
            return array.ToString();
        }

        [Fact]
        public void Construction_SavedAndRebuiltInNewLevel()
        {
            var gm = Example.LevelScene.Load();
            var hatchet = ItemBasePool.GetItem("hatchet");
            var foundation = Piece(gm, "start_raft_2");
            var wall = Build(gm, "wood_wall", Placer<ConstructionPartPlacer>(foundation, "Wall2"));
            // The 180-degree turn and the hatchet hits give non-default rotation and hp values to
            // look for after the rebuild.
            wall.transform.localEulerAngles = new Vector3(0, 180, 0);
            wall.Hit(hatchet, 1);
            // The shelf's 40 hp, less one 10-point hatchet hit, leaves 30, the value checked on
            // the rebuilt shelf.
            Shelf(wall).Hit(hatchet, 1);
            // A metal pillar on the foundation's Top placer, with a ceiling on the pillar, adds a
            // piece whose parent is not a foundation.
            var pillar = Build(gm, "metal_pillar", Placer<ConstructionPartPlacer>(foundation, "Top"));
            Build(gm, "wood_ceiling", Placer<ConstructionPartPlacer>(pillar, "Ceiling"));
            var saved = Json(gm.LevelManager.ConstructionManager.GetSerializedConstructionObjects());

            // The second load gives a fresh level; the saved JSON text is its only link to the
            // first.
            gm = Example.LevelScene.Load();
            var manager = gm.LevelManager.ConstructionManager;
            manager.RebuildMapConstructions(new JSONObject(saved).list.Select(j => new ConstructionObjectSaveModel(j)).ToList());
            var all = manager.GetSerializedConstructionObjects();
            // The new level keeps its own four foundations, and the seven rebuilt records follow
            // them, so the comparison skips the first four.
            Assert.Equal(4 + 7, all.Count);
            Assert.Equal(saved, Json(all.Skip(4).ToList()));

            var restored = all.Skip(4).ToList();
            var wallModel = restored.Single(m => m.BaseItemName == "wood_wall");
            Assert.Equal(("start_raft_2", 70f, 180f), (wallModel.ParentId, wallModel.Hp, wallModel.Rotation.y));
            var newWall = Piece(gm, wallModel.Id);
            Assert.Equal(30f, newWall.GetComponentInChildren<ConstructionCustomObject>().GetHp());
            Assert.Equal("start_raft_2", newWall.Parent.GetCommonId());
            manager.SetConstructionMode(true);
            // The rebuilt wall occupies Wall2 and its shelf occupies the Shelf placer, just as
            // when the pieces were built by hand.
            Assert.False(Placer<ConstructionPartPlacer>(newWall.Parent, "Wall2").gameObject.activeSelf);
            Assert.False(Placer<ConstructionCustomPartPlacer>(newWall, "Shelf").Collider.enabled);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData("raw_fish,shark_raw_meat,raw_potato", 30, "grilled_fish", "RawFish")]
        [InlineData("shark_raw_meat,raw_potato", 45, "shark_grilled_meat", "")]
        [InlineData("raw_potato", 40, "grilled_potato", "")]
        public void Grill_TakesFishThenSharkThenPotato(string raw, float seconds, string result, string shown)
        {
            var gm = Example.LevelScene.Load();
            var grill = Device<RaftInteractiveGrill>("grill");
            // All listed raw items are given at once; the grill must take only the first kind, so
            // the order fish, shark, potato is what is checked.
            var items = raw.Split(',');
            foreach (var name in items)
                Give(gm, name);
            Use(gm);
            Assert.Equal(0, Has(gm, items[0]));
            Assert.All(items.Skip(1), name => Assert.Equal(1, Has(gm, name)));
            // Only fish has a raw model shown on the grill; shark meat and potato leave RawFish
            // hidden.
            Assert.Equal(shown == "RawFish", Shown(grill, "RawFish"));
            // One second before the cooking time nothing is ready, and one second after it, one
            // item is. For shark meat, a use at 44 s gives 0 and one at 46 s gives 1.
            Host.Run(seconds - 1);
            Use(gm);
            Assert.Equal(0, Has(gm, result));
            Host.Run(2);
            Use(gm);
            Assert.Equal(1, Has(gm, result));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TreeGardenBed_HarvestSequenceThenReset()
        {
            var gm = Example.LevelScene.Load();
            var bed = Device<RaftInteractiveTreeGardenBed>("tree_garden_bed");
            var player = Player(gm);
            Give(gm, "palm_seed", 2);
            Use(gm);
            // A hit before the palm is grown must give no coconut.
            bed.OnHit(player);
            Assert.Equal(0, Has(gm, "coconut"));
            Host.Run(601, 1f);

            // Each hit on the grown palm adds, in turn, three coconuts one per hit, then wood
            // three per hit up to twelve, then seaweed three per hit up to nine. The last hit adds
            // nothing and the palm is gone.
            var expected = new[] { (1, 0, 0), (2, 0, 0), (3, 0, 0), (3, 3, 0), (3, 6, 0), (3, 9, 0), (3, 12, 0),
                (3, 12, 3), (3, 12, 6), (3, 12, 9), (3, 12, 9) };
            foreach (var step in expected)
            {
                bed.OnHit(player);
                Assert.Equal(step, (Has(gm, "coconut"), Has(gm, "wood"), Has(gm, "seaweed")));
            }
            Assert.False(Shown(bed, "Palm"));
            // The second seed replants the palm, and progress restarts near zero.
            Use(gm);
            Assert.Equal(0, Has(gm, "palm_seed"));
            Assert.True(Shown(bed, "Palm"));
            Assert.InRange(bed.GetProgressAmount(), 0f, 0.001f);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData("hatchet", 8)]
        [InlineData("crowbar", 0)]
        public void Construction_HitBelowZeroDestroys(string tool, int hitsStanding)
        {
            var gm = Example.LevelScene.Load();
            var item = ItemBasePool.GetItem(tool);
            var wall = Build(gm, "wood_wall", Placer<ConstructionPartPlacer>(Piece(gm, "start_raft_1"), "Wall1"));
            var shelf = Shelf(wall);
            // With the hatchet, eight 10-point hits leave the wall at 80 - 80 = 0 and four leave
            // the shelf at 40 - 40 = 0, both still standing; the next hit on each destroys it.
            // With the crowbar, no earlier hits are made, the wall reads 80, and one hit destroys
            // each.
            for (int i = 0; i < hitsStanding; i++)
                wall.Hit(item, 100);
            for (int i = 0; i < 4 && tool == "hatchet"; i++)
                shelf.Hit(item, 100);
            Host.Frame();
            // Hp reaching exactly zero keeps both pieces standing; only a further hit removes
            // them.
            Assert.Equal(80f - 10 * hitsStanding, wall.GetHp());
            Assert.True(shelf != null && wall != null);
            shelf.Hit(item, 100);
            Host.Frame();
            Assert.True(shelf == null);
            wall.Hit(item, 100);
            Host.Frame();
            Assert.True(wall == null);
            Assert.Equal(4, gm.LevelManager.ConstructionManager.GetSerializedConstructionObjects().Count);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData("grill", "raw_fish", 30, "grilled_fish", 1)]
        [InlineData("small_garden_bed", "raw_potato", 120, "raw_potato", 3)]
        [InlineData("water_purifier", "tincan_raw_water", 30, "tincan_water", 1)]
        [InlineData("tree_garden_bed", "palm_seed", 600, "coconut", 1)]
        public void Devices_ProgressSavedAndRestored(string device, string raw, float seconds, string result, int amount)
        {
            var gm = Example.LevelScene.Load();
            var first = Device<RaftInteractiveItemController>(device);
            Give(gm, raw);
            Use(gm);
            // Each device runs half its time and is destroyed, and a fresh one from the same
            // prefab gets the saved progress. For the grill, 15 s gives about 0.5, and 30 × (1 -
            // 0.5) + 1 = 16 s then finishes it.
            Host.Run(seconds / 2, 0.5f);
            var progress = first.GetProgressAmount();
            Assert.InRange(progress, 0.45f, 0.55f);
            // Object resolves to UnityEngine.Object here, since no System using is present.
            Object.Destroy(first.gameObject);

            var restored = Device<RaftInteractiveItemController>(device);
            restored.SetProgressAmount(progress);
            Assert.Equal(progress, restored.GetProgressAmount(), 3);
            Host.Run(seconds * (1 - progress) + 1, 0.5f);
            Assert.Equal(1f, restored.GetProgressAmount());
            // The tree bed is harvested by a hit; the other devices by the use button.
            if (restored is RaftInteractiveTreeGardenBed bed)
                bed.OnHit(Player(gm));
            else
                Use(gm);
            Assert.Equal(amount, Has(gm, result));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void FloatingItem_DestroyedAfterItsPath()
        {
            Example.LevelScene.Load();
            var item = Float("coconut", new Vector3(1000, 0, -1000));
            // The coconut must still exist after 7060 seconds and be gone 16 seconds later.
            Host.Run(7060, 1f);
            Assert.True(item != null);
            Host.Run(16, 1f);
            Assert.True(item == null);
            Assert.Empty(Host.Errors);
        }
    }
}
