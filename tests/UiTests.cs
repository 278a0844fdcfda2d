/*
 * Drives the game's UI and inventory through its panels, the way a player would, and checks what
 * the widgets show and what the inventories hold afterwards. Each test loads the level scene
 * through Example.LevelScene, seeds inventory slots with ItemHolder values, then acts through Host
 * clicks, drags, frames and timed runs, or calls a panel's own methods. Panels the scene does not
 * contain are made from prefabs by Panel<T> and initialised by hand before use. Every test ends by
 * asserting that Host.Errors stayed empty, so an error logged during any step fails the test.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Craft;
using Assets.Scripts.UI.InventoryControllers;
using Assets.Scripts.UI.MainMenuControllers;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests share the helpers below; each one loads its own scene, so slot contents set in one
    /// test do not carry into another.
    /// </summary>
    public class UiTests
    {
        /// <summary>
        /// Builds a stack through ItemHolderFactory by item name; tests that need a condition build
        /// the ItemHolder directly instead.
        /// </summary>
        static ItemHolder Holder(string name, int amount) => ItemHolderFactory.GetItem(name, amount);

        // A panel the level scene does not hold, made from its prefab under the UI root as its caller would.
        static T Panel<T>(string prefab) where T : Component =>
            NGUITools.AddChild(UIRoot.list[0].gameObject, Resources.Load<GameObject>("Prefabs/UI/" + prefab)).GetComponent<T>();

        /// <summary>
        /// Replays a full drag in the order start, drop, end, with the drop given both the target
        /// and the dragged source, so the slot code sees the same sequence as a real pointer drag.
        /// </summary>
        static void DragDrop(InventorySlotController from, InventorySlotController to)
        {
            Host.DragStart(from.gameObject);
            Host.Drop(to.gameObject, from.gameObject);
            Host.DragEnd(from.gameObject);
        }

        [Fact]
        public void InventoryPanelShowsSlotsDropsClicksRefreshesAndClosesOnDeath()
        {
            // The player's inventory and interface both come from the freshly loaded level, so
            // slot writes below appear in the panel once it is shown and refreshed.
            var player = Example.LevelScene.Load().LevelManager.Player;
            var inv = player.Inventory;
            inv.Slots[0] = Holder("wood", 5);
            inv.Slots[1] = Holder("wood", 3);
            // Nails carry a condition of 25 and the tin can a fluid amount of 0.25; the asserts
            // expect them to appear as condition fills of 0.5 and 0.25.
            inv.Slots[2] = new ItemHolder(ItemBasePool.GetItem("nails"), 1, 25);
            inv.Slots[3] = new ItemHolder(ItemBasePool.GetItem("tincan"), 1, 0) { FluidAmount = 0.25f };
            Host.Click(player.Interface.MainHud.InventoryButton);
            Host.Frame();
            var panel = player.Interface.InventoryPanel;
            var s = panel.Slots;
            Assert.True(panel.IsShowing);
            // Each tuple packs several widget values into one assert, so a mismatch reports all of
            // them at once.
            Assert.Equal(("icon_wood", "5", true), (s[0].ItemIcon.spriteName, s[0].ItemAmountLabel.text, s[0].ItemIcon.enabled));
            // The nails slot is expected to show no amount text but an active condition object.
            Assert.Equal(("", true, 0.5f), (s[2].ItemAmountLabel.text, s[2].ConditionObject.activeSelf, s[2].ConditionSprite.fillAmount));
            Assert.Equal((true, 0.25f), (s[3].ConditionObject.activeSelf, s[3].ConditionSprite.fillAmount));

            // Dropping 3 wood onto 5 wood merges them: the target reads 8 and the source slot
            // becomes null with its icon hidden.
            DragDrop(s[1], s[0]);
            Assert.Equal((8, "8"), (inv.Slots[0].Amount, s[0].ItemAmountLabel.text));
            Assert.Equal((null, false), (inv.Slots[1], s[1].ItemIcon.enabled));
            // The draggable copy under the emptied slot is expected to be gone only after a frame
            // has passed.
            Host.Frame();
            Assert.Null(s[1].GetComponentInChildren<InventoryDraggableItem>());

            // Clicking an occupied slot fills the info widget with that exact holder, compared by
            // reference rather than by value.
            Host.Click(s[2].gameObject);
            var info = panel.SelectedItemInfoWidget;
            Assert.Same(inv.Slots[2], info.GetCurrentItem());
            Assert.Equal((true, "item-nails"), (info.gameObject.activeSelf, info.ItemNameLabel.text));
            // Starting a drag clears the info widget and hides it, and the dragged copy takes over
            // the amount text while the slot's own icon is hidden.
            Host.DragStart(s[0].gameObject);
            Assert.Equal((null, false), (info.GetCurrentItem(), info.gameObject.activeSelf));
            var dragged = s[0].GetComponentInChildren<InventoryDraggableItem>();
            Assert.Equal(("8", false), (dragged.ItemAmountLabel.text, s[0].ItemIcon.enabled));
            // A drag of 30 along x is expected to move the dragged copy to a positive local x.
            Host.Drag(s[0].gameObject, new Vector2(30, 0));
            Assert.True(dragged.transform.localPosition.x > 0);
            Host.DragEnd(s[0].gameObject);
            Host.Frame();
            // The destroyed draggable compares equal to null through Unity's overloaded equality,
            // so the check holds once the frame has passed.
            Assert.True(dragged == null && s[0].ItemIcon.enabled);

            // A stack whose amount reaches 0 is expected to be cleared to null on the next
            // refresh, and its label to become empty.
            inv.Slots[0].Amount = 0;
            inv.NeedsRefresh = true;
            Host.Frame();
            Assert.Null(inv.Slots[0]);
            Assert.Equal("", s[0].ItemAmountLabel.text);

            // Damage of 1000 is expected to kill the player; after 0.1 s of running, the inventory
            // panel object is destroyed and compares equal to null.
            player.MakeDamage(1000);
            Host.Run(0.1f);
            Assert.True(panel == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void QuickSlotsSelectUseLockAndClearOnSwap()
        {
            var player = Example.LevelScene.Load().LevelManager.Player;
            var inv = player.Inventory;
            var quick = player.Interface.QuickslotsPanel;
            // Quick slots have their own refresh flag, separate from the one used for the main
            // slots.
            inv.QuickSlots[0] = Holder("hatchet", 1);
            inv.QuickSlots[1] = Holder("raw_fish", 3);
            inv.NeedsRefreshQuickSlots = true;
            Host.Frame();
            var q = quick.QuickSlots;
            // The quick slots panel is expected to have five slots.
            Assert.Equal(5, q.Count);
            Assert.Equal(("icon_raw_fish", "3"), (q[1].ItemIcon.spriteName, q[1].ItemAmountLabel.text));

            // Clicking the hatchet slot makes it the active slot and marks it selected.
            Host.Click(q[0].gameObject);
            Assert.Same(q[0], quick.ActiveSlot);
            Assert.True(q[0].Selected && quick.HasActiveItem());
            // Clicking the raw fish slot uses one fish, so 3 becomes 2, and the hatchet slot stays
            // active.
            Host.Click(q[1].gameObject);
            Assert.Equal(2, inv.QuickSlots[1].Amount);
            Assert.Same(q[0], quick.ActiveSlot);

            // While selection is locked, a click on another slot leaves the active slot unchanged;
            // the lock is released afterwards so the drag below is not affected.
            quick.SetLockSelection(true);
            Host.Click(q[4].gameObject);
            Assert.Same(q[0], quick.ActiveSlot);
            quick.SetLockSelection(false);

            // Moving the active item to another quick slot clears the active slot, and the hatchet
            // is then found in slot 3.
            DragDrop(q[0], q[3]);
            Assert.Null(quick.ActiveSlot);
            Assert.Equal("hatchet", inv.QuickSlots[3].Item.Names[0]);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void MovePanelMovesThePickedPartOfAStack()
        {
            var gm = Example.LevelScene.Load();
            var slots = gm.LevelManager.Player.Interface.InventoryPanel.Slots;
            var inv = gm.LevelManager.Player.Inventory;
            inv.Slots[0] = Holder("wood", 7);
            // The move panel is not in the scene, so it is made from its prefab and must be given
            // the game manager before Show.
            var move = Panel<MoveToInventoryPanel>("MoveToInventoryPanel");
            move.Initialize(gm);
            move.Show(slots[0], slots[1]);
            // A scrollbar value of 0.5 on a stack of 7 selects 3, shown as "3 / 7"; OK then leaves
            // 4 in the source and puts 3 in the empty target.
            move.ScrollBar.value = 0.5f;
            Host.Frame();
            Assert.True(move.RootObject.activeSelf);
            Assert.Equal(("3 / 7", "item-wood"), (move.AmountLabel.text, move.ItemNameLabel.text));
            move.OnOkClicked();                      // what its OK button, bound in the editor, calls
            Assert.Equal((4, 3), (inv.Slots[0].Amount, inv.Slots[1].Amount));
            Assert.Equal("3", slots[1].ItemAmountLabel.text);
            Assert.False(move.RootObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Stands in for a real converter and only counts how often the panel starts and stops it.
        /// </summary>
        class Converter : IStartable
        {
            public int Starts, Stops;
            public void StartAction() => Starts++;
            public void StopAction() => Stops++;
        }

        [Fact]
        public void ConverterPanelCallsItsConverterAndRefreshesTheOutput()
        {
            var gm = Example.LevelScene.Load();
            var panel = Panel<ItemConvertPanel>("ItemConvertPanel");
            var converter = new Converter();
            // The input and output inventories are sized 4 and 2 and are owned by the test, not
            // the player.
            InventoryBase input = new InventoryBase(), output = new InventoryBase();
            input.Init(4);
            output.Init(2);
            panel.Init(gm);
            panel.SetConverterObject(converter);
            panel.SetInventories(input, output);
            // Calling SetInventories a second time and then checking for exactly 2 slots and 2
            // grid children shows that a repeated call does not add slots.
            panel.SetInventories(input, output);
            panel.gameObject.SetActive(true);        // shown the way InventoryPanel.Show shows its box panel
            // One click on each button is expected to reach the converter exactly once: one start
            // and one stop.
            Host.Click(panel.StartConvertButton);
            Host.Click(panel.StopConvertButton);
            Assert.Equal((1, 1), (converter.Starts, converter.Stops));

            Assert.Equal(2, panel.SecondInventorySlots.Count);
            // Only the output inventory changes; after its refresh flag is set and a frame passes,
            // slot 1 shows the grilled fish icon and "2".
            output.Slots[1] = Holder("grilled_fish", 2);
            output.NeedsRefresh = true;
            Host.Frame();
            Assert.Equal(2, panel.SecondInventorySlotsGrid.transform.childCount);
            Assert.Equal(("icon_grilled_fish", "2"), (panel.SecondInventorySlots[1].ItemIcon.spriteName, panel.SecondInventorySlots[1].ItemAmountLabel.text));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AddedResourcesNoticeSlidesDownFadesAndFinishes()
        {
            Example.LevelScene.Load();
            var notice = Panel<AddedResourcesNotifView>("AddedResourcesNotif");
            // The amount label is expected to read "+4 " with a trailing space.
            notice.Init(ItemBasePool.GetItem("wood"), 4);
            Assert.Equal(("icon_wood", "item-wood", "+4 "), (notice.IconSprite.spriteName, notice.NameLabel.text, notice.AmountLabel.text));
            // At 1.5 s the notice sits near y -75 at about half alpha and is not finished; by 2.1
            // s it is finished, fully transparent and near y -100.5.
            Host.Run(1.5f);
            Assert.InRange(notice.MainWidget.transform.localPosition.y, -76f, -74f);
            Assert.InRange(notice.MainWidget.alpha, 0.45f, 0.55f);
            Assert.False(notice.Finished);
            Host.Run(0.6f);
            Assert.True(notice.Finished);
            Assert.Equal(0f, notice.MainWidget.alpha);
            Assert.InRange(notice.MainWidget.transform.localPosition.y, -101.5f, -99.5f);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void LoaderScreenCoversThenFadesOutAfterALevelLoad()
        {
            Example.LevelScene.Load();
            var loader = Panel<LoaderScreen>("LoaderScreen");
            // Initialize is called before Show because the loader is built outside the scene.
            loader.Initialize();
            loader.Show();
            Assert.True(loader.IsEnabled && loader.LoaderBackground.enabled && loader.LoaderBackgroundCollider.enabled && loader.LoaderContent.activeSelf);
            // The progress value and text go straight to the fill sprite and its label, and the
            // bar becomes active.
            loader.SetProgressBarFillAmount(0.4f, "40%");
            Assert.Equal((true, 0.4f, "40%"), (loader.LoadingBar.gameObject.activeSelf, loader.LoadingBar.FillSprite.fillAmount, loader.LoadingBar.TextLabel.text));

            // The load notification is sent by message, the way Unity calls it after a level load;
            // it hides the content and the bar at once, while the background fades.
            loader.SendMessage("OnLevelWasLoaded", 1);
            Assert.False(loader.LoaderContent.activeSelf || loader.LoadingBar.gameObject.activeSelf);
            Host.Run(2f);
            // Two seconds after the load, the background alpha is expected to be near 0.5.
            Assert.InRange(loader.LoaderBackground.color.a, 0.45f, 0.55f);
            // Showing again during the fade restores full alpha, and without a further load
            // message the loader stays enabled through 3 s.
            loader.Show();
            Assert.Equal(1f, loader.LoaderBackground.color.a);
            Host.Run(3f);
            Assert.True(loader.IsEnabled && loader.LoaderBackground.enabled);

            // After a second load and 3.1 s, the loader, its background and its collider are all
            // disabled, and alpha is back at 1 for the next Show.
            loader.SendMessage("OnLevelWasLoaded", 1);
            Host.Run(3.1f);
            Assert.False(loader.IsEnabled || loader.LoaderBackground.enabled || loader.LoaderBackgroundCollider.enabled);
            Assert.Equal(1f, loader.LoaderBackground.color.a);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void LanguageSelectorShowsTheFlagAndMovesToTheNextLanguage()
        {
            var gm = Example.LevelScene.Load();
            var selector = Panel<LanguageSelector>("LanguageSelector");
            selector.Initialize(gm);
            // The selector starts on the US English flag; one click moves both the flag and the
            // saved setting to Russian.
            Assert.Equal("Flag_UsEng", selector.FlagSprite.spriteName);
            Host.Click(selector.gameObject);
            Assert.Equal(("Flag_Russia", "Russian"), (selector.FlagSprite.spriteName, gm.DataManager.SettingsManager.GetCurrentLanguage()));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AboutPanelBackShowsTheMainMenu()
        {
            Example.LevelScene.Load();
            // ShowPanel returns the base panel type, so the result is cast to reach BackButton.
            var about = (UiAboutPanel)UiMenuPanel.ShowPanel("AboutPanel");
            Host.Frame();
            Host.Click(about.BackButton.gameObject);
            Assert.False(about.gameObject.activeSelf);
            // After Back, exactly one menu panel is expected to remain; its name is checked with
            // StartsWith because an instantiated object's name carries a suffix.
            var shown = Assert.Single(UnityEngine.Object.FindObjectsOfType<UiMenuPanel>());
            Assert.StartsWith("MainMenuPanel", shown.name);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CraftPaysProgressesFasterAtAWorkbenchAndFinishesIntoTheInventory()
        {
            var gm = Example.LevelScene.Load();
            var player = gm.LevelManager.Player;
            player.Inventory.Add(Holder("wood", 5));
            // A workbench placed at the player's position is expected to be picked up after one
            // frame and shown by the HUD marker.
            var bench = new GameObject("Workbench").AddComponent<WorkbenchController>();
            bench.transform.position = player.transform.position;
            Host.Frame();
            Assert.True(player.Interface.MainHud.WorkbenchMarker.activeSelf);

            // Two planks cost 4 of the 5 wood up front, leaving 1.
            player.CraftController.StartNewCraft(ItemBasePool.GetItem("wood_plank"), 2);
            Assert.Equal(1, player.Inventory.GetAmountResourceByName("wood"));
            // Next to the workbench, nothing is finished at 1.9 s; by 2.1 s the craft is cleared,
            // both planks are in the inventory, and the Workman achievement counts 2.
            Host.Run(1.9f);
            Assert.Equal(0, player.Inventory.GetAmountResourceByName("wood_plank"));
            Host.Run(0.2f);
            Assert.Null(player.CraftController.CurrentCraft);
            Assert.Equal(2, player.Inventory.GetAmountResourceByName("wood_plank"));
            Assert.Equal(2, PlayerPrefs.GetInt("achievement_Workman"));

            // Moving the bench far away clears the current workbench and hides the marker after
            // one frame.
            bench.transform.position = new Vector3(100, 0, 100);
            Host.Frame();
            Assert.Null(player.CraftController.CurrentWorkbench);
            Assert.False(player.Interface.MainHud.WorkbenchMarker.activeSelf);
            Assert.Empty(Host.Errors);
        }

        // Inventory and craft rules.

        [Fact]
        public void DropMergesSameStackablesAndSwapsOthersInsideAndAcrossInventories()
        {
            var gm = Example.LevelScene.Load();
            var player = gm.LevelManager.Player;
            var inv = player.Inventory;
            var box = new InventoryBase();
            box.Init(10);
            box.Slots[0] = Holder("wood", 4);
            box.Slots[1] = Holder("seaweed", 1);
            inv.Slots[0] = Holder("wood", 2);
            inv.Slots[1] = Holder("hatchet", 1);
            inv.Slots[2] = Holder("hatchet", 1);
            var panel = player.Interface.InventoryPanel;
            panel.Show(new Dictionary<string, object> { { "inventory_box_panel", true }, { "inventory_box_data", box } });
            Host.Frame();
            var s = panel.Slots;
            var b = panel.InventoryBoxPanel.Slots;
            Assert.True(panel.InventoryBoxPanel.gameObject.activeSelf);

            // Kept to check, by reference, that the swap moves the same holder instead of creating
            // a new one.
            var hatchet1 = inv.Slots[1];
            DragDrop(s[1], s[2]);                       // same but not stackable: swap
            Assert.Same(hatchet1, inv.Slots[2]);
            DragDrop(s[1], s[0]);                       // other item: swap
            Assert.Equal(("hatchet", "wood"), (inv.Slots[0].Item.Names[0], inv.Slots[1].Item.Names[0]));
            // Slot 5 is empty, so dragging from it leaves the 2 wood in slot 1.
            DragDrop(s[5], s[1]);                       // from an empty slot: ignored
            Assert.Equal(2, inv.Slots[1].Amount);

            DragDrop(s[1], b[0]);                       // same stackable into the box: merged, gone from the player
            // The box's 4 wood plus the player's 2 give 6; the player is left with no wood.
            Assert.Equal((6, null, 0), (box.Slots[0].Amount, inv.Slots[1], inv.GetAmountResourceByName("wood")));
            DragDrop(b[1], s[0]);                       // box seaweed onto the player's hatchet: swapped
            Assert.Equal(("seaweed", "hatchet"), (inv.Slots[0].Item.Names[0], box.Slots[1].Item.Names[0]));
            // After the swap, the box panel's slot shows the hatchet icon, so the box view is
            // refreshed as well.
            Assert.Equal("icon_hatchet", b[1].ItemIcon.spriteName);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData(0f, 0, "wood", 7, null)]          // 0 moves nothing
        [InlineData(1f, 0, null, 0, "7")]             // all into an empty slot
        [InlineData(1f, 2, null, 0, "9")]             // all onto the same item
        [InlineData(0.5f, 2, "wood", 4, "5")]         // part onto the same item
        [InlineData(1f, -1, "seaweed", 1, "7")]       // all onto another item: swap
        [InlineData(0.5f, -1, "wood", 4, "1")]        // part onto another item: into a free slot
        public void MovePanelMovesFromABoxByTheRoundedAmount(float value, int destWood, string sourceName, int sourceLeft, string destLabel)
        {
            var gm = Example.LevelScene.Load();
            var panel = gm.LevelManager.Player.Interface.InventoryPanel;
            var inv = gm.LevelManager.Player.Inventory;
            var box = new InventoryBase();
            box.Init(10);
            box.Slots[0] = Holder("wood", 7);
            // When destWood is negative and the move is partial, the 3 moved wood are expected in
            // slot 1 next to the seaweed.
            inv.Slots[0] = destWood > 0 ? Holder("wood", destWood) : destWood < 0 ? Holder("seaweed", 1) : null;
            panel.Show(new Dictionary<string, object> { { "inventory_box_panel", true }, { "inventory_box_data", box } });
            var move = Panel<MoveToInventoryPanel>("MoveToInventoryPanel");
            move.Initialize(gm);
            move.Show(panel.InventoryBoxPanel.Slots[0], panel.Slots[0]);
            move.ScrollBar.value = value;
            move.OnOkClicked();
            // A null-conditional read gives a null name and an amount of 0 when the source slot
            // has been emptied.
            Assert.Equal((sourceName, sourceLeft), (box.Slots[0]?.Item.Names[0], box.Slots[0]?.Amount ?? 0));
            Assert.Equal(destLabel ?? "", panel.Slots[0].ItemAmountLabel.text);
            if (destWood < 0 && value < 1) Assert.Equal(3, inv.Slots[1].Amount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CraftChecksRoomAndIngredientsRefundsOnCancelAndResumes()
        {
            var gm = Example.LevelScene.Load();
            var player = gm.LevelManager.Player;
            var craft = player.CraftController;
            var inv = player.Inventory;
            var plank = ItemBasePool.GetItem("wood_plank");
            inv.Add(Holder("wood", 5));
            // Three planks need 6 wood, so 5 is not enough, and StartNewCraft then does nothing
            // and takes no wood.
            Assert.Equal(TryToStartCraftState.NotEnoughResources, craft.CanStartCraft(plank, 3));
            craft.StartNewCraft(plank, 3);
            Assert.Null(craft.CurrentCraft);
            Assert.Equal(5, inv.GetAmountResourceByName("wood"));
            inv.Add(Holder("wood", 1));
            Assert.Equal(TryToStartCraftState.Success, craft.CanStartCraft(plank, 3));

            // With 6 wood the craft starts and takes all of it; cancelling after 1 s refunds all
            // 6.
            craft.StartNewCraft(plank, 3);
            Assert.Equal(0, inv.GetAmountResourceByName("wood"));
            Host.Run(1f);
            craft.CancelCraft();
            Assert.Null(craft.CurrentCraft);
            Assert.Equal(6, inv.GetAmountResourceByName("wood"));

            // Twenty passes fill all 15 slots and all 5 quick slots with hatchets, so the check
            // finds no room for the result.
            for (int i = 0; i < 20; i++) inv.QuickSlots[i % 5] = inv.Slots[i % 15] = Holder("hatchet", 1);
            Assert.Equal(TryToStartCraftState.NoInventoryPlace, craft.CanStartCraft(plank, 1));
            // Both arrays are emptied again so the resumed crafts below have room.
            Array.Clear(inv.Slots); Array.Clear(inv.QuickSlots);

            // A craft resumed with a start 28 s in the past finishes within 3 s of running and
            // unlocks the Watermage achievement.
            craft.ResumeOldCraft("well", 1, DateTime.Now.AddSeconds(-28), 1f);
            Host.Run(3f);
            Assert.Null(craft.CurrentCraft);
            Assert.Equal(1, inv.GetAmountResourceByName("well"));
            Assert.Equal(1, PlayerPrefs.GetInt("achievement_Watermage"));

            // Finished into a full inventory: what does not fit lies in front of the player.
            for (int i = 0; i < 20; i++) inv.QuickSlots[i % 5] = inv.Slots[i % 15] = Holder("hatchet", 1);
            // Started 100 s ago, this craft finishes on the first frame into the full inventory,
            // so the 2 planks are expected as one WorldItem in the world.
            craft.ResumeOldCraft("wood_plank", 2, DateTime.Now.AddSeconds(-100), 1f);
            Host.Frame();
            var planks = Assert.Single(UnityEngine.Object.FindObjectsOfType<WorldItem>(), w => w.ItemType == "wood_plank");
            Assert.Equal(2, planks.ItemHolder.Amount);
            Assert.Empty(Host.Errors);
        }
    }
}
