/*
 * Checks the level right after the scene loads: the player, camera, HUD parenting, game day,
 * starting raft, inventory overflow and the player's footing. It also checks how item definitions,
 * common parameters and producer templates are read from data. Every test first loads the level
 * scene, including those that only read data.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Base;
using Assets.Scripts.Models.Items.SpecialItems;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_LoadsPlayerHudAndRaft()
        {
            var gm = Example.LevelScene.Load();
            var level = gm.LevelManager;
            var player = level.Player;
            Assert.True(player.Initialized);
            Assert.Same(player.PlayerCamera, Camera.main);
            Assert.Same(UIRoot.list[0].transform, player.Interface.MainHud.transform.parent);
            Assert.False(player.Interface.InventoryPanel.IsShowing);
            // Day 118 is the StartGameDay that the common parameters test reads from the player
            // data.
            Assert.Equal(118, level.WorldController.GameTimeController.GetCurrentGameDay());

            // The starting raft: four foundations, rebuilt with their parent links.
            var raft = level.ConstructionManager.GetSerializedConstructionObjects();
            // The first foundation has no parent; two hang on start_raft_1 at placers 0 and 2, and
            // the last hangs on start_raft_2 at placer 2.
            Assert.Equal(new[] { "", "start_raft_1", "start_raft_1", "start_raft_2" }, raft.Select(c => c.ParentId));
            Assert.Equal(new[] { 0, 0, 2, 2 }, raft.Select(c => c.ParentPlacerId));
            Assert.All(raft, c => Assert.Equal("wood_foundation", c.BaseItemName));

            // More wood than the 15 inventory slots hold overflows into the quick slots, and the
            // HUD shows it there.
            var slots = player.Interface.QuickslotsPanel.QuickSlots;
            Assert.Equal(5, slots.Count);
            // Fifteen slots of 20 take 300 wood; the remaining 30 go to the quick slots as 20 and
            // 10, and the call must return 0.
            Assert.Equal(0, player.Inventory.AddItemsPack(ItemBasePool.GetItem("wood"), 15 * 20 + 30));
            Host.Run(3);
            Assert.Equal("icon_wood", slots[0].ItemIcon.spriteName);
            Assert.Equal(new[] { "20", "10" }, slots.Take(2).Select(s => s.ItemAmountLabel.text));
            Assert.Null(slots[2].ItemHolder);

            // The player stands on the raft above the sea, not in the water.
            Assert.True(player.MoveController.CharacterContr.isGrounded);
            Assert.InRange(player.transform.position.y, 1f, 1.2f);
            Assert.False(player.IsUnderWater);
            Assert.Empty(Host.Errors);
        }

        static T Get<T>(string name) where T : ItemBase
        {
            // xUnit's IsType needs the exact type, so a subclass instance does not pass.
            var item = Assert.IsType<T>(ItemBasePool.GetItem(name));
            Assert.Contains(name, item.Names);
            return item;
        }

        [Fact]
        public void ItemCatalogue_EachClassGivesItsFields()
        {
            Example.LevelScene.Load();
            var fish = Get<ItemFood>("raw_fish");
            // Raw fish feeds hunger but costs thirst and health.
            Assert.Equal(new[] { 8f, -4f, -2f }, new[] { fish.HungerEffect, fish.ThirstEffect, fish.HealthEffect });
            Assert.Equal("grill", fish.Conversion.ConverterType);
            Assert.Equal(1, fish.Conversion.ConvertResult["grilled_fish"]);
            Assert.True(fish.IsConsumable && fish.IsStackable && fish.MaxInSlot == 10);
            Assert.Empty(fish.LeaveAfterUse);
            // Drinking water leaves an empty tincan behind, while raw fish leaves nothing.
            Assert.Equal(1, Get<ItemFood>("tincan_water").LeaveAfterUse["tincan"]);
            Assert.Equal(25f, Get<ItemMedical>("bandage").HealthEffect);
            // A second spelling of the name returns the very same instance.
            Assert.Same(Get<ItemResource>("wood_plank"), ItemBasePool.GetItem("Wood Plank"));
            Assert.Equal("palm", Get<ItemSeed>("palm_seed").BasePlant);
            Assert.Equal("raw_water", Get<ItemFluidCan>("tincan_raw_water").LiquidType);
            Assert.NotNull(Get<ItemLiquid>("water").ShopPrice);
            Assert.True(Get<ItemSparePart>("nails").IsBreakable);
            var pack = Get<ItemShopPackageOfItems>("starter_pack");
            Assert.True(pack.IsPackage);
            Assert.Equal(20, pack.ItemsInPackage["wood"]);
            var box = Get<ItemFurniture>("wood_box");
            Assert.True(box.HaveInventory);
            Assert.Equal(10, box.InventorySlots);
            Assert.Equal("Prefabs/Templates/potato_patch", Get<ItemFarming>("potato_patch").TemplatePrefab);
            Assert.Equal(300f, Get<ItemOutside>("well").MaxConditionPoints);
            var pistol = Get<ItemFirearm>("pistol");
            Assert.Equal(WeaponCategory.Pistol, pistol.Category);
            Assert.Equal(WeaponCategory.Rifle, Get<ItemFirearm>("rifle").Category);
            Assert.Equal(("pistol_ammo", 8, 25), (pistol.Ammo, pistol.MaxAmmo, pistol.DamagePoints));
            Assert.Equal(50, Get<ItemAmmo>("pistol_ammo").MaxInSlot);
            var foundation = Get<ItemConstruction>("wood_foundation");
            Assert.Equal(4, foundation.Recipe["wood"]);
            Assert.Equal(ConstructionObjectType.Foundation, foundation.ConstructionType);
            Assert.Equal("Prefabs/Constructions/wood_foundation", foundation.Prefab);
            Assert.Equal("Prefabs/Templates/wood_foundation", foundation.TemplatePrefab);
            Assert.Equal(40f, Get<ItemConstructionCustom>("wood_shelf").MaxConditionPoints);
            Assert.Equal("hit_wood", Get<ItemTool>("crowbar").AttackWoodSound);
            Assert.Equal("Prefabs/InHand/torch", Get<ItemTorch>("torch").InHandPrefab);
            var hook = Get<RaftBaseHandItem>("hook");
            Assert.True(hook.IsSelectable && !hook.IsUsedUnderwater);
            Assert.Equal("Prefabs/InHand/hook", hook.InHandPrefab);
            // An unknown name gives null rather than throwing.
            Assert.Null(ItemBasePool.GetItem("no_such_item"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CommonParameters_ReadFromInitialData_StartGameDayDefaults()
        {
            var gm = Example.LevelScene.Load();
            var p = gm.DataManager.CommonParameters;
            Assert.Equal(118, p.StartGameDay);
            Assert.Equal((0.5f, 2f, 300f, 1440f), (p.EnergyRecoverySpeed, p.EnergyRecoverySpeedOnBed, p.StartGameCycleTime, p.CommonGameCycleTime));
            Assert.Contains("building_hammer", p.DefaultBlueprints);

            var refs = gm.ReferencesManager.References;
            var data = refs["PlayerInitialData"];
            // The stored player data text gets a StartGameDay key of 3 inserted before
            // common_game_cycle_time; a newly initialized parameters object then reads 3 instead
            // of 118.
            refs["PlayerInitialData"] = data.Replace("\"common_game_cycle_time\"", "\"StartGameDay\": 3, \"common_game_cycle_time\"");
            var given = new PlayerCommonParameters();
            given.Initialize(gm);
            Assert.Equal(3, given.StartGameDay);
        }

        [Theory]
        [InlineData("{\"resources\": {\"wood\": {\"min\": 1, \"max\": 3}, \"seaweed\": {\"min\": 0, \"max\": 2}}, \"product_size\": {\"min\": 2, \"max\": 5}, \"destroy_when_empty\": true}", true)]
        [InlineData("{\"resources\": {\"wood\": {\"min\": 1, \"max\": 3}, \"seaweed\": {\"min\": 0, \"max\": 2}}, \"product_size\": {\"min\": 2, \"max\": 5}}", false)]
        public void ProducerTemplate_ReadsRangesAndDestroyFlag(string json, bool destroyWhenEmpty)
        {
            Example.LevelScene.Load();
            var template = new ProducerTemplate(new JSONObject(json));
            // The keys come back in the JSON's order, wood then seaweed.
            Assert.Equal(new[] { "wood", "seaweed" }, template.Resources.Keys);
            Assert.Equal((1, 3), (template.Resources["wood"].Min, template.Resources["wood"].Max));
            Assert.Equal((0, 2), (template.Resources["seaweed"].Min, template.Resources["seaweed"].Max));
            Assert.Equal((2, 5), (template.ProductSize.Min, template.ProductSize.Max));
            // Without the destroy_when_empty key, the flag reads false.
            Assert.Equal(destroyWhenEmpty, template.SelfDestroyWhenEmpty);
        }
    }
}
