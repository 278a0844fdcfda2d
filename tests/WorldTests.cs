/*
 * Tests how world objects are created and removed, the shared free-id counters, and how creatures
 * and the helicopter behave in a loaded level scene. Time is driven through Host.Frame and
 * Host.Run, and most tests end by checking that Host.Errors is empty. Every test calls Start,
 * which loads the scene and clears the static WorldObjectsPool, so pool keys and free ids begin
 * from a known state. Data and Palms build the incoming JM_ messages with positions taken from
 * ids, so the assertions can work out expected keys and positions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Characters;
using Assets.Scripts.Controllers.Characters.Behaviours;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MultiplayerWorld;
using Assets.Scripts.Multiplayer.JsonMessages;
using UnityEngine;
using Xunit;
using static Assets.Scripts.Controllers.Characters.Behaviours.PredatorBehaviour;

namespace Tests
{
    public class WorldTests
    {
        // The pools are static: each test starts the game and empties them as a joining client would.
        static GameManager Start()
        {
            var gm = Example.LevelScene.Load();
            WorldObjectsPool.ClearWorld();
            return gm;
        }

        /// <summary>
        /// Builds one object record with position (id, 1, 5), rotation y 90, amount 2 and global id
        /// equal to id; for example, id 7 gives an object at (7, 1, 5) that the tests then look up
        /// in a pool under key 7.
        /// </summary>
        static JM_WorldObjectData Data(string item, int id, string prefab = null) =>
            new JM_WorldObjectData { ItemId = item, ItemAmount = 2, PrefabName = prefab, PosX = id, PosY = 1, PosZ = 5, RotY = 90, GlobalItemId = id };

        /// <summary>
        /// Wraps Data records that use prefab "palm" and no item id in a spawner message, sending
        /// freeId as CurrentFreeId; the tests pass -1 when the receiver is expected to work out the
        /// next free id itself.
        /// </summary>
        static JM_CreateResourceSpawner Palms(int freeId, params int[] ids)
        {
            var message = new JM_CreateResourceSpawner { CurrentFreeId = freeId };
            message.Items.AddRange(ids.Select(id => Data(null, id, "palm")));
            return message;
        }

        static T Spawn<T>(string prefab, Vector3 position) where T : Component
        {
            // Instantiates the named prefab and moves its root; the component is searched for in
            // children, so it may sit below the root object.
            var go = GameResourcesManager.InstantiateFromReference(prefab);
            go.transform.position = position;
            return go.GetComponentInChildren<T>();
        }

        // Land at the raft's floor height: the scene's terrain is the sea floor.
        static void Island() => GameObject.Find("Terrain").transform.position = new Vector3(0, 0.1f, 0);

        static float Hp(PlayerViewController player) => player.PlayerStatsManager.Health.CurrentValue;

        /// <summary>
        /// Captures everything written to Console while action runs; the finally restores the
        /// previous writer even if action throws, so output after this point still reaches the real
        /// console.
        /// </summary>
        static string Log(Action action)
        {
            var old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { action(); } finally { Console.SetOut(old); }
            return log.ToString();
        }

        [Fact]
        public void WorldItemsAreCreatedAndRemovedByIds()
        {
            var creator = Start().LevelManager.WorldObjectsCreator;
            creator.CreateWorldItem(ItemHolderFactory.GetItem("wood", 3), new Vector3(4, 1, 4), Vector3.zero);
            var local = WorldObjectsPool.WorldItemsPool[0];
            // A locally created item goes into the pool under key 0 and moves FreeId to 1, keeping
            // the amount and position it was created with.
            Assert.Equal(("wood", 3, 1, new Vector3(4, 1, 4)), (local.ItemType, local.ItemHolder.Amount, WorldObjectsPool.FreeId, local.transform.position));

            // Remote items keep the sender's ids: the coconut is stored under 7 with Data's amount
            // 2 and position (7, 1, 5), and the wood under 3.
            creator.CreateWorldItemIncoming(new JM_CreateWorldItem { Items = { Data("coconut", 7), Data("wood", 3) } });
            var remote = WorldObjectsPool.WorldItemsPool[7];
            Assert.Equal(("coconut", 2, 7, new Vector3(7, 1, 5)), (remote.ItemType, remote.ItemHolder.Amount, remote.GlobalId, remote.transform.position));

            creator.RemoveWorldItemIncoming(new JM_RemoveWorldItem { ItemIds = { 7 } });
            creator.RemoveWorldItem(local);
            // The frame runs before the null checks because a Unity object only compares equal to
            // null once its destruction has taken effect; after removing 7 by message and key 0
            // directly, only key 3 may remain.
            Host.Frame();
            Assert.Equal(new[] { 3 }, WorldObjectsPool.WorldItemsPool.Keys);
            Assert.True(local == null && remote == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void GroundPlacedFarmingAndAirdropObjectsArePlacedAndRemoved()
        {
            var level = Start().LevelManager;
            var creator = level.WorldObjectsCreator;
            var box = (ItemGroundPlaced)ItemBasePool.GetItem("wood_box");
            var rotation = new Vector3(0, 90, 0);
            creator.CreateGroundPlacementObject(box, new Vector3(5, 0.1f, 5), rotation);
            creator.CreateFarmingObject((ItemGroundPlaced)ItemBasePool.GetItem("potato_patch"), new Vector3(6, 0.1f, 6), rotation);
            var airdrop = creator.CreateAirdropObject(box, new Vector3(7, 0.1f, 7), rotation);

            // Single requires exactly one entry in each list, so the airdrop built from the same
            // box item must not be registered with the ground-placed or farming controllers.
            var placed = level.GroundPlacedItemsController.PlacedObjects.Single();
            var patch = level.FarmingManager.PlacedObjects.Single();
            // The placed box is registered in InteractiveObjectsPool under its InventoryBox
            // GlobalId, and the removal message below must carry that same id.
            var id = placed.GetComponent<InventoryBox>().GlobalId;
            Assert.Same(placed, WorldObjectsPool.InteractiveObjectsPool[id].MainGameObject);
            Assert.Equal(new Vector3(5, 0.1f, 5), placed.transform.position);
            Assert.Equal(new Vector3(6, 0.1f, 6), patch.transform.position);
            Assert.Equal(new Vector3(7, 0.1f, 7), airdrop.transform.position);
            Assert.Equal(90f, airdrop.transform.eulerAngles.y, 3);
            // Placed boxes are parented under "GroundObjects", and the patch keeps Unity's
            // "(Clone)" suffix from instantiation.
            Assert.Equal(("GroundObjects", "potato_patch(Clone)"), (placed.transform.parent.name, patch.name));

            creator.RemoveGroundPlacementObjectIncoming(new JM_RemoveInteractiveItem { ItemIds = { id } });
            Host.Frame();
            Assert.False(WorldObjectsPool.InteractiveObjectsPool.ContainsKey(id));
            Assert.True(placed == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ResourceSpawnersComeFromMessagesAndAreRemoved()
        {
            var gm = Start();
            var creator = gm.LevelManager.WorldObjectsCreator;
            creator.CreateResourceSpawnersIncoming(Palms(-1, 2, 5));
            var palm = WorldObjectsPool.ResourceSpawnersPool[5];
            // With CurrentFreeId -1 and ids 2 and 5, the free spawner id becomes 6, one past the
            // largest, and the palm sits at (5, 1, 5) as built by Data.
            Assert.Equal((5, new Vector3(5, 1, 5), 6), (palm.GlobalId, palm.transform.position, WorldObjectsPool.FreeResSpawnerId));
            Assert.Equal(90f, palm.transform.eulerAngles.y, 3);

            // Init read its template: a hit yields wood.
            var inventory = gm.LevelManager.Player.Inventory;
            var wood = inventory.GetAmountResourceByName("wood");
            palm.Hit(ItemBasePool.GetItem("hatchet"), 1);
            Assert.True(inventory.GetAmountResourceByName("wood") > wood);

            // Removing spawner 5 must leave only key 2 in the pool and destroy the palm within one
            // frame.
            creator.RemoveResourceSpawnerIncoming(new JM_RemoveResourceSpawner { ItemIds = { 5 } });
            Host.Frame();
            Assert.True(palm == null);
            Assert.Equal(new[] { 2 }, WorldObjectsPool.ResourceSpawnersPool.Keys);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SharkWandersNearItsHabitatAndGoesForASwimmer()
        {
            var player = Start().LevelManager.Player;
            var shark = Spawn<SharkController>("Shark", new Vector3(12, 0, 40));
            Host.Frame();
            // The shark starts at (12, 0, 40). Over 20 one-second steps it must stay within 60
            // units of that point on x and z, move at most about 4 units per step, and cover at
            // least 3.9 units on the first step after spawning.
            for (int i = 0; i < 20; i++)
            {
                var from = shark.transform.position;
                Host.Run(1);
                var to = shark.transform.position;
                Assert.True(Mathf.Abs(to.x - 12) <= 60 && Mathf.Abs(to.z - 40) <= 60);
                Assert.InRange((to - from).magnitude, i == 0 ? 3.9f : 0, 4.01f);
            }
            // While it only wanders, the player is never bitten.
            Assert.Equal(100f, Hp(player));

            // With the player 8 units to the side and 5 below, the shark must come within √3 units
            // (sqrMagnitude 3) in 4 seconds and take the player below 81 health.
            player.transform.position = shark.transform.position + new Vector3(8, -5, 0);
            Host.Run(4);
            Assert.True((shark.transform.position - player.transform.position).sqrMagnitude <= 3);
            Assert.True(Hp(player) < 81);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PredatorIdlesWalksHuntsAttacksAndGoesBack()
        {
            var gm = Start();
            Island();
            var player = gm.LevelManager.Player;
            player.SetAutoAimMode(true);
            var predator = Spawn<PredatorAnimal>("Predator", new Vector3(28.5f, 0.1f, 1.5f));
            predator.Init(gm);
            var fsm = predator.Behaviour;
            // Idling lasts about 5 seconds: still idle at 4.9 s, walking by 5.9 s, with the first
            // path point taken from the habitat's waypoints.
            Host.Run(4.9f);
            Assert.IsType<PredatorIdleState>(fsm.CurrentState);
            Host.Run(1);
            Assert.IsType<PredatorWalkState>(fsm.CurrentState);
            Assert.Contains(predator.NavigationAgent.CurrentPath[0], predator.Habitat.Waypoints.Select(w => w.position));
            var from = predator.transform.position;
            // One second of walking covers about 2 units.
            Host.Run(1);
            Assert.InRange((predator.transform.position - from).magnitude, 1.9f, 2.01f);

            // With the player 15 units away, the predator is running within 3 seconds and
            // attacking after 3 more, biting 19 to 21 health per second while a "predator_attack"
            // object exists.
            player.transform.position = predator.transform.position + new Vector3(-15, 1, 0);
            Host.Run(3);
            Assert.IsType<PredatorRunState>(fsm.CurrentState);
            Host.Run(3);
            Assert.IsType<PredatorAttackState>(fsm.CurrentState);
            Assert.Same(predator, player.NearAnimal);
            var hp = Hp(player);
            Host.Run(1);
            Assert.InRange(hp - Hp(player), 19, 21);
            Assert.NotNull(GameObject.Find("predator_attack"));
            // Turned away while attacking, it turns back to the player.
            predator.transform.rotation = Quaternion.LookRotation(predator.transform.position - player.transform.position);
            Host.Frame();
            Assert.True(Vector3.Dot(predator.transform.forward, (player.transform.position - predator.transform.position).normalized) > 0.99f);

            // Moving the player far off for 2 seconds sends the predator back. Zero health then
            // switches it to the dead state in one frame, sets the Death animator flag, stops the
            // agent and clears its path.
            player.transform.position = new Vector3(-40, 1.1f, 1.5f);
            Host.Run(2);
            Assert.IsType<PredatorGoBackState>(fsm.CurrentState);
            predator.Health = 0;
            Host.Frame();
            Assert.IsType<BasicLifeFormBehavior.BaseDeadState>(fsm.CurrentState);
            Assert.True(predator.Animator.GetBool("Death"));
            Assert.Equal((0f, null), (predator.NavigationAgent.MoveSpeed, predator.NavigationAgent.CurrentPath));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void HelicopterFliesItsPathSpotsThePlayerOnTheRaftFiresAndLeaves()
        {
            var player = Start().LevelManager.Player;
            var heli = Spawn<HelicopterAi>("Helicopter", Vector3.zero);
            heli.Player = player;
            heli.StartFlying();
            // With the player at its starting position, the helicopter starts at (0, 40, -600),
            // and its tracker's first target is (0, 20, 150).
            Assert.Equal(new Vector3(0, 40, -600), heli.transform.position);
            var target = heli.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().target;
            Assert.Equal(new Vector3(0, 20, 150), target.position);

            // It passes over the raft to its first waypoint, then back to its second, and fires on
            // one of its passes once it has seen the player for agrTime.
            var hp = Hp(player);
            // detected holds the time the latest sighting began and is reset whenever the player
            // is not seen, so ready measures that sighting's duration up to ReadyToAttack,
            // expected to be about 3 seconds; blast records the first frame in which a
            // "rocket_blast" object exists.
            float detected = 0, ready = 0, blast = 0;
            var waypoints = new List<Vector3>();
            GameObject explosion = null;
            // The loop ends once an explosion has been found and two target changes have been
            // recorded, or when the frame cap is reached.
            for (int i = 0; i < 50 * 150 && (explosion == null || waypoints.Count < 2); i++)
            {
                var aim = target.position;
                Host.Frame();
                // When the target moves during a frame, the previous target is recorded, so
                // waypoints lists the points reached in order: (0, 20, 150) first, then the start
                // position (0, 40, -600).
                if (target.position != aim) waypoints.Add(aim);
                if (heli.TargetDetected && detected == 0) detected = Time.time;
                if (!heli.TargetDetected) detected = 0;
                if (heli.ReadyToAttack && ready == 0) ready = Time.time - detected;
                if (blast == 0 && GameObject.Find("rocket_blast") != null) blast = Time.time;
                if (explosion == null && (explosion = GameObject.Find("Explosion(Clone)")) != null)
                {
                    // The explosion appears 1.49 to 1.52 seconds after the blast, at height 0.5,
                    // and costs between 0.01 and 3.01 health.
                    Assert.InRange(Time.time - blast, 1.49f, 1.52f);
                    Assert.Equal(0.5f, explosion.transform.position.y, 3);
                    Assert.InRange(hp - Hp(player), 0.01f, 3.01f);
                }
            }
            Assert.Equal(new[] { new Vector3(0, 20, 150), new Vector3(0, 40, -600) }, waypoints);
            Assert.InRange(ready, 2.99f, 3.03f);
            Assert.NotNull(explosion);

            // After StopFlying the helicopter must deactivate itself, by which time it is at least
            // 400 units from the player.
            heli.StopFlying();
            for (int i = 0; i < 50 * 60 && heli.gameObject.activeSelf; i++)
                Host.Frame();
            Assert.False(heli.gameObject.activeSelf);
            Assert.True((heli.transform.position - player.transform.position).magnitude >= 400);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData(20, new[] { 3, 7 }, 20)]
        [InlineData(-1, new[] { 3, 7 }, 8)]
        public void NextFreeIdIsTheSendersOrOnePastTheLargest(int sent, int[] ids, int expected)
        {
            // Both pools follow the same rule: a sent CurrentFreeId of 20 is used as is, while -1
            // with ids 3 and 7 yields 8, one past the largest; the items keep their own ids as
            // keys.
            var creator = Start().LevelManager.WorldObjectsCreator;
            var items = new JM_CreateWorldItem { CurrentFreeId = sent };
            items.Items.AddRange(ids.Select(id => Data("wood", id)));
            creator.CreateWorldItemIncoming(items);
            creator.CreateResourceSpawnersIncoming(Palms(sent, ids));
            Assert.Equal((expected, expected), (WorldObjectsPool.FreeId, WorldObjectsPool.FreeResSpawnerId));
            Assert.Equal(ids, WorldObjectsPool.WorldItemsPool.Keys.OrderBy(k => k));
        }

        [Fact]
        public void UnknownIdsAreLoggedAndAnUnknownPrefabEndsTheMessage()
        {
            var creator = Start().LevelManager.WorldObjectsCreator;
            // Unknown ids in each removal message must be logged rather than raise errors; the
            // spawner removal is expected to log with the same "World item" wording.
            var log = Log(() =>
            {
                creator.RemoveWorldItemIncoming(new JM_RemoveWorldItem { ItemIds = { 4242 } });
                creator.RemoveResourceSpawnerIncoming(new JM_RemoveResourceSpawner { ItemIds = { 4343 } });
                creator.RemoveGroundPlacementObjectIncoming(new JM_RemoveInteractiveItem { ItemIds = { 4444 } });
            });
            Assert.Contains("World item with ID 4242 not found", log);
            Assert.Contains("World item with ID 4343 not found", log);
            Assert.Contains("Interactive item with ID 4444 not found", log);

            // With the second of three palms given an unknown prefab, only id 4 is created, id 6
            // never is, and FreeResSpawnerId stays 0 rather than the sent 9, so handling stops at
            // the bad entry before the free id is applied.
            var message = Palms(9, 4, 5, 6);
            message.Items[1].PrefabName = "no_such_prefab";
            creator.CreateResourceSpawnersIncoming(message);
            Assert.Equal(new[] { 4 }, WorldObjectsPool.ResourceSpawnersPool.Keys);
            Assert.Equal(0, WorldObjectsPool.FreeResSpawnerId);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SpawnerRemovalSkipsOnesBeingDestroyed()
        {
            var creator = Start().LevelManager.WorldObjectsCreator;
            creator.CreateResourceSpawnersIncoming(Palms(-1, 1, 2));
            var dying = WorldObjectsPool.ResourceSpawnersPool[1];
            var other = WorldObjectsPool.ResourceSpawnersPool[2];
            // Spawner 1 is already being destroyed when the removal message names it, yet both
            // spawners must leave the pool and be null after a frame, without errors.
            dying.DestroyObject();
            creator.RemoveResourceSpawnerIncoming(new JM_RemoveResourceSpawner { ItemIds = { 1, 2 } });
            Host.Frame();
            Assert.Empty(WorldObjectsPool.ResourceSpawnersPool);
            Assert.True(dying == null && other == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ClearWorldEmptiesItemsSpawnersAndAnimalsButNotPlacedObjects()
        {
            var gm = Start();
            var creator = gm.LevelManager.WorldObjectsCreator;
            creator.CreateWorldItemIncoming(new JM_CreateWorldItem { Items = { Data("wood", 5) } });
            creator.CreateResourceSpawnersIncoming(Palms(-1, 5));
            var predator = Spawn<PredatorAnimal>("Predator", new Vector3(20, 0, 20));
            predator.Init(gm);
            creator.CreateGroundPlacementObject((ItemGroundPlaced)ItemBasePool.GetItem("wood_box"), Vector3.one, Vector3.zero);
            var box = gm.LevelManager.GroundPlacedItemsController.PlacedObjects[0].GetComponent<InventoryBox>();
            // Holds the world item, spawner and predator so their destruction can be checked after
            // ClearWorld.
            Component[] gone = { WorldObjectsPool.WorldItemsPool[5], WorldObjectsPool.ResourceSpawnersPool[5], predator };

            // ClearWorld must destroy all three kinds, empty their pools and reset all three free
            // ids to 0, while the placed box stays alive and registered in InteractiveObjectsPool.
            WorldObjectsPool.ClearWorld();
            Host.Frame();
            Assert.All(gone, c => Assert.True(c == null));
            Assert.Equal(0, WorldObjectsPool.WorldItemsPool.Count + WorldObjectsPool.ResourceSpawnersPool.Count + WorldObjectsPool.AnimalsPool.Count);
            Assert.Equal(0, WorldObjectsPool.FreeId + WorldObjectsPool.FreeResSpawnerId + WorldObjectsPool.FreeAnimalId);
            Assert.Same(box, WorldObjectsPool.InteractiveObjectsPool[box.GlobalId]);
            Assert.True(box != null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SharkBitesOnlyASwimmerAndOnlyEachFullSecond()
        {
            var player = Start().LevelManager.Player;
            // The player starts just below the surface at y -0.6, and the half second before the
            // shark appears 4.5 units below gives the player time to settle.
            player.transform.position = new Vector3(12, -0.6f, 12);
            Host.Run(0.5f);
            Spawn<SharkController>("Shark", player.transform.position - new Vector3(0, 4.5f, 0));
            // No bite at 0.9 s, 20 damage by 1.1 s and another 20 by 2.1 s: one bite per full
            // second in the water.
            Host.Run(0.9f);
            Assert.Equal(100f, Hp(player), 0);
            Host.Run(0.2f);
            Assert.Equal(80f, Hp(player), 0);
            Host.Run(1);
            Assert.Equal(60f, Hp(player), 0);

            // Back at (1.5, 1.1, 1.5) the player is out of water mode, and three seconds above a
            // new shark leave health at about 60.
            player.transform.position = new Vector3(1.5f, 1.1f, 1.5f);
            Host.Run(0.5f);
            Assert.False(player.MoveController.InWaterMode);
            Spawn<SharkController>("Shark", player.transform.position - new Vector3(0, 4.5f, 0));
            Host.Run(3);
            Assert.InRange(Hp(player), 59, 61);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PredatorStatesFollowZoneWorryAndDistance()
        {
            var gm = Start();
            Island();
            var player = gm.LevelManager.Player;
            // Out of the zone it stays idle: its wait is frozen.
            var far = Spawn<PredatorAnimal>("Predator", new Vector3(100, 0.1f, 100));
            far.Init(gm);
            Host.Run(6);
            Assert.IsType<PredatorIdleState>(far.Behaviour.CurrentState);
            // After 6 seconds out of the zone, the wait is still 5, which is the length of the
            // idle that ended after about 5 seconds in the predator test above.
            Assert.Equal(5f, far.WaitAnimationTime);

            // Worried and within 2 units: straight from idle to attack.
            var near = Spawn<PredatorAnimal>("Predator", new Vector3(3, 0.1f, 1.5f));
            near.Init(gm);
            // A worry of 2 combined with the short distance sends the predator to attack in a
            // single frame, skipping walk and run.
            near.CurrentWorry = 2;
            Host.Frame();
            Assert.IsType<PredatorAttackState>(near.Behaviour.CurrentState);
            // Killed as its bite comes due: it dies and does not bite.
            var hp = Hp(player);
            // The bite timer is nearly due and health drops to 0 in the same frame; the player's
            // health must not change, so the death takes effect before the bite.
            near.DamageTimer = 0.001f;
            near.Health = 0;
            Host.Frame();
            Assert.IsType<BasicLifeFormBehavior.BaseDeadState>(near.Behaviour.CurrentState);
            Assert.Equal(hp, Hp(player));

            // Running with worry under the reaction level: back to the habitat.
            var runner = Spawn<PredatorAnimal>("Predator", new Vector3(15, 0.1f, 1.5f));
            runner.Init(gm);
            runner.CurrentWorry = 2;
            // The runner starts at x 15 and is near x 12 half a second later, about 6 units per
            // second.
            Host.Run(0.5f);
            Assert.IsType<PredatorRunState>(runner.Behaviour.CurrentState);
            Assert.InRange(runner.transform.position.x, 11.8f, 12.2f);
            // Lowering worry to 0.5 switches it to going back in one frame, with a path that
            // starts at its spawn point (15, 0.1, 1.5).
            runner.CurrentWorry = 0.5f;
            Host.Frame();
            Assert.IsType<PredatorGoBackState>(runner.Behaviour.CurrentState);
            Assert.Equal(new Vector3(15, 0.1f, 1.5f), runner.NavigationAgent.CurrentPath[0]);

            // Killed while running, in the frame the player comes within reach: it stays dead.
            var chaser = Spawn<PredatorAnimal>("Predator", new Vector3(15, 0.1f, 1.5f));
            chaser.Init(gm);
            chaser.CurrentWorry = 2;
            Host.Frame();
            Assert.IsType<PredatorRunState>(chaser.Behaviour.CurrentState);
            // The player is placed 2 units away in the same frame that health reaches 0; the dead
            // state must win over attacking.
            player.transform.position = chaser.transform.position + new Vector3(-2, 1, 0);
            chaser.Health = 0;
            Host.Frame();
            Assert.IsType<BasicLifeFormBehavior.BaseDeadState>(chaser.Behaviour.CurrentState);
            Assert.Empty(Host.Errors);
        }

        // Paths North and South of the prefab; the helicopter starts at the farthest waypoint of the
        // path nearest the player, 300 higher when that is under 500 units away.
        [Theory]
        [InlineData(1.5f, -250, 0, 320, 150)]
        [InlineData(1.5f, 450, -200, 360, 300)]
        public void HelicopterStartsAtTheFarthestWaypointOfTheNearestPath(float x, float z, float sx, float sy, float sz)
        {
            // The cases work out as: a player at z -250 gives a start of (0, 320, 150), and a
            // player at z 450 gives (-200, 360, 300); each first target is the start moved 300
            // lower.
            var player = Start().LevelManager.Player;
            player.transform.position = new Vector3(x, 1.1f, z);
            var heli = Spawn<HelicopterAi>("Helicopter", Vector3.zero);
            heli.Player = player;
            heli.StartFlying();
            Assert.Equal(new Vector3(sx, sy, sz), heli.transform.position);
            var target = heli.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().target;
            var first = new Vector3(sx, sy - 300, sz);
            Assert.Equal(first, target.position);

            // Started above its first waypoint, it comes down to it and moves on.
            for (int i = 0; i < 50 * 60 && target.position == first; i++)
                Host.Frame();
            Assert.NotEqual(first, target.position);
        }
    }
}
