/*
 * Integration tests for items, gear, loot, quests and the wiki, run against a booted game and a
 * loaded location reached through Booted and Location. Many tests point the progress service at
 * the location player's data, so that services and the player read and write the same progress.
 * Dispose puts back what was in play when the test object was built. Tests that change shared
 * scene state, such as worn gear, quick bar cells, the bag or the durability price list, undo it
 * at their end. Reflection reaches private fields and a private host method to set up values the
 * inspector would normally hold.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Infrastructure.States.GameplayStates;
using View.Controllers.Items;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items.Offhands;
using Assets.CodeBase.View.Controllers.Gear;
using CodeBase.Gameplay.WeaponMoveSets;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Data.Stats;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.Inventory;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Mechanics.GoldenPouring;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Managers.Loot.ItemTransformation;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using CodeBase.Data;
using Data.Services;
using Gameplay.BehaviourModules.Objects;
using Gameplay.GridItemContainers;
using Gameplay.Managers.Loot;
using Mechanics;
using UnityEngine;
using UnityEngine.EventSystems;
using View.UI.QuickBar;
using Infrastructure.InputService;
using Assets.CodeBase.View.Core.Selection;
using CodeBase.View.Controllers.Items.DropArea;
using CodeBase.Gameplay.Mechanics.Items.Durability;
using Gameplay.EffectProcessing.Items;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Gameplay.Mechanics.Items;
using Infrastructure.Identifiers;
using View.Controllers.Items.Trade;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so both readonly fields capture the state just
    /// before that test runs, and Dispose runs just after it.
    /// </summary>
    public class ItemsTests : System.IDisposable
    {
        // The progress in play before each test, given back after it (the location's player plays on it).
        private readonly ProgressData _progress = Booted.Resolve<IProgressService>().Progress;
        // The player's progress before each test, given back after it (a new game plays on another).
        private readonly ProgressData _played = Assets.CodeBase.Gameplay.Player.Get?.GameData;

        /// <summary>
        /// Restores the progress service first, then the player's data, so later tests start from
        /// the same progress as this one did.
        /// </summary>
        public void Dispose()
        {
            Booted.Resolve<IProgressService>().Progress = _progress;
            // Player.Init runs only when there was a player at construction and the test left it
            // on other data. The reference comparison skips the call when the data is unchanged.
            if (_played != null && Assets.CodeBase.Gameplay.Player.Get.GameData != _played)
                Assets.CodeBase.Gameplay.Player.Init(_played);
        }

        /// <summary>
        /// Loads or creates the save under the given profile name and makes it the progress in
        /// play. Distinct profile names keep the tests from sharing a save.
        /// </summary>
        private static ProgressData NewGame(string profile)
        {
            ProgressData progress = null;
            // The callback must run before the next line. Otherwise progress is still null, and
            // null is both set on the service and returned.
            Booted.Resolve<IReadWriteProgressService>().ReadOrInitialize(profile).Then(p => progress = p);
            Booted.Resolve<IProgressService>().Progress = progress;
            return progress;
        }

        /// <summary>
        /// A fresh game must hold the cuff in some gear slot, a potion in the first quick slot, and
        /// exactly one known wiki entry.
        /// </summary>
        [Fact]
        public void NewGameGetsTheStartKit()
        {
            ProgressData progress = NewGame("items-start-kit");

            Assert.Contains(progress.GearData.Slots, s => s.Item is Weapon w && w.PrototypeId == (int)ItemPrototypeId.UnclesCuff);
            Assert.IsType<Potion>(progress.InventoryData.ItemQuickSlots[0]);
            Assert.Equal(WikiId.FastStrikes, Assert.Single(progress.WikiData.KnownEntries).Id);
            // Worn at the location, the kit's cuff gives the hero's attacks the move set of its data.
            var gear = Location.Resolve<GearController>();
            // Only adding the weapon to the gear controller is checked. The next line takes it off
            // again so later tests find the gear as before.
            Assert.True(gear.TryAddItem(progress.GearData.SlotsByType[GearSlotTypeId.Weapon].Item, out _));
            gear.RemoveItem(ItemPrototypeId.UnclesCuff);
        }

        [Fact]
        public void KilledMonsterLootIsGeneratedFromItsLootData()
        {
            // A new loot controller, given the boot container's dependencies, serves as the
            // context for loot generation.
            var context = new GameObject("Loot").AddComponent<DropLootController>();
            Booted.Container.Inject(context);

            // The expectations below fix this monster's loot data: one item plus 3 gold.
            var loot = Repo.Enemies.Get(MonsterTypeId.HairyMidget).LootData.Generate(context);

            Item item = Assert.Single(loot.Items);
            Assert.Equal((int)ItemPrototypeId.UnclesCuff, item.PrototypeId);
            // The generated item must be an instance rather than the repository's prototype, and
            // it must carry a price and ascension data.
            Assert.False(item.IsPrototype);
            Assert.True(item.Price > 0);
            Assert.NotNull(item.Ascension);
            Assert.Equal(3, loot.Gold);
        }

        [Fact]
        public void EachWikiEntryUnlocksOnceAndIsMarkedRead()
        {
            NewGame("items-wiki");
            var wiki = Booted.Resolve<IWikiService>();
            // Every wiki id except Unknown. Enum.GetValues lists them in value order, which the
            // sorted comparison further down relies on.
            WikiId[] entries = ((WikiId[])System.Enum.GetValues(typeof(WikiId))).Where(id => id != WikiId.Unknown).ToArray();

            foreach (WikiId id in entries)
                wiki.AddEntry(id, silent: true);
            // Dodge is added a second time. If a duplicate created another entry, the sequence
            // comparison would show an extra element.
            wiki.AddEntry(WikiId.Dodge, silent: true);
            Assert.True(wiki.HasUnreadEntries());
            foreach (WikiId id in entries)
                wiki.ReadEntry(id);

            // Known ids are sorted so that the order in which they were added does not matter.
            Assert.Equal(entries, wiki.GetKnownEntries().Select(entry => entry.Id).OrderBy(id => id));
            Assert.False(wiki.HasUnreadEntries());
        }

        [Fact]
        public void StackablesMergeIntoTheGridAndLeaveTheRest()
        {
            // A container one cell by one cell, so only a single stack fits.
            var bag = new ContainerModel(new ContainerData(1, 1));
            var first = (Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall);
            var second = (Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall);
            first.Quantity = 4;
            second.Quantity = 3;

            Assert.True(bag.TryAddItem(first, out _));
            // The second stack cannot be placed in full. The call returns false, reports no merge,
            // and hands back the same object as residue.
            Assert.False(bag.TryAddItem(second, out bool merged, out Item residue));

            Assert.False(merged);
            // Worked case: 4 plus 3 would make 7. The expectations say the first stack stops at 5,
            // so 1 unit moves and 2 remain on the second.
            Assert.Equal(5, first.Quantity);
            Assert.Same(second, residue);
            Assert.Equal(2, second.Quantity);
        }

        [Fact]
        public void QuestAdvancesCompletesOrIsDeclined()
        {
            QuestData quests = NewGame("items-quests").QuestData;
            var service = Booted.Resolve<IQuestService>();

            // Two steps set in turn on the same quest. The first should end up in the completed
            // steps, not vanish.
            service.SetActiveQuestStep(QuestId.UnclesTask, QuestStepId.GoToGreedfortCircus);
            service.SetActiveQuestStep(QuestId.UnclesTask, QuestStepId.DealWithBeasts);
            service.SetActiveQuestStep(QuestId.OldSailorsTask, QuestStepId.FindOldSailorsBrother);
            // The latest step set is the active one.
            Assert.Equal(QuestStepId.DealWithBeasts, quests.ActiveQuests.Find(q => q.Id == QuestId.UnclesTask).ActiveStep.Id);
            service.SetQuestComplete(QuestId.UnclesTask);
            service.SetQuestDecline(QuestId.OldSailorsTask);

            // Completing and declining both take a quest off the active list, but only the
            // completed one appears among completed quests.
            Assert.Empty(quests.ActiveQuests);
            QuestStepByStep done = Assert.Single(quests.CompletedQuests);
            // Both steps are kept in the order they were set.
            Assert.Equal(new[] { QuestStepId.GoToGreedfortCircus, QuestStepId.DealWithBeasts }, done.CompletedStep.Select(s => s.Id));
        }

        [Fact]
        public void GoldPouringMakesAnItemGoldenForGold()
        {
            var pouring = Location.Resolve<ItemPouringGoldService>();
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            // The pouring service reads the progress service, so the location player's data must
            // be the progress in play for the gold to come from the player.
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            player.Inventory.Gold = 5000;
            // The price is fixed at 10 so that the expected cost is known.
            Item cuff = Repo.Items.Get(ItemPrototypeId.UnclesCuff).With(x => x.Price = 10);

            pouring.MakeGolden(cuff);
            Assert.True(cuff.Ascension.Golden);
            // Worked case: for an item priced 10, the test expects 70 gold taken, leaving 4930 of
            // the 5000.
            Assert.Equal(5000 - 70, player.Inventory.Gold);
        }

        [Fact]
        public void EquippedGearAddsItsStatsAndAFullSetItsBonusUntilUnequipped()
        {
            var gear = Location.Resolve<GearController>();
            // Skill cell formations and one frame let the player and its stats settle before the
            // baseline is read.
            Location.FillSkillCellFormations();
            Location.RunFrames(1);
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            Dictionary<StatsMain, StatValue> stats = player.Stats.Main;
            // One item per slot listed on the next line. The weapon gets a fists move set and the
            // offhand a holding skill so that equipping them can succeed.
            Item[] set = { new Helmet(), new ChestArmor(), new Gloves(), new Boots(), new Weapon { MoveSetConfig = Resources.Load<MoveSetConfig>("Gameplay/WeaponMoveSets/Fists/fistsMoveSetConfig") }, new Offhand { HoldingSkill = new HoldingSkill { StaminaDrain = 1 } } };
            GearSlot[] slots = new[] { GearSlotTypeId.Head, GearSlotTypeId.Body, GearSlotTypeId.Gloves, GearSlotTypeId.Boots, GearSlotTypeId.Weapon, GearSlotTypeId.Offhand }.Select(s => player.GameData.GearData.SlotsByType[s]).ToArray();
            Item[] worn = slots.Select(s => s.Item).ToArray();
            // The armor baseline removes what the worn items add, because the loop below replaces
            // them. Strength is taken as it is, since the worn items' strength is not subtracted.
            float armor = stats[StatsMain.Armor].Effective - worn.Sum(x => x?.Stats[StatsMain.Armor] ?? 0), strength = stats[StatsMain.Strength].Effective;

            for (int i = 0; i < set.Length; i++)
                gear.Equip(slots[i], set[i].Clone().With(x => x.ArmorSetType = ArmorSetType.Heavy).With(x => x.Stats[StatsMain.Armor] = 2));
            Location.RunFrames(2);
            Assert.Equal(armor + 12, stats[StatsMain.Armor].Effective);
            Assert.Equal(strength + 10, stats[StatsMain.Strength].Effective);

            // Taking off the helmet drops armor by its 2, to baseline plus 10. It breaks the full
            // set, so strength falls back to the baseline.
            gear.RemoveItem(slots[0]);
            Location.RunFrames(2);
            Assert.Equal(armor + 10, stats[StatsMain.Armor].Effective);
            Assert.Equal(strength, stats[StatsMain.Strength].Effective);
            for (int i = 0; i < slots.Length; i++)
                if (worn[i] != null) gear.Equip(slots[i], worn[i]); else if (slots[i].Item != null) gear.RemoveItem(slots[i]);
            Location.RunFrames(2);
        }

        [Fact]
        public void GearsMaxHpAndMaximumHealthBothRaiseTheMaxHp()
        {
            var gear = Location.Resolve<GearController>();
            // One frame settles the location before the head slot is read.
            Location.RunFrames(1);
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            GearSlot head = player.GameData.GearData.SlotsByType[GearSlotTypeId.Head];
            Item worn = head.Item;
            if (worn != null)
                gear.RemoveItem(head);
            Location.RunFrames(2);
            float maxHp = player.MaxHp.Effective;

            // Two stats on one helmet: 10 MaxHp and 20 HPInc. The expected rise of 30 means both
            // add to max HP.
            gear.Equip(head, new Helmet().With(x => x.Stats[StatsMain.MaxHp] = 10).With(x => x.Stats[StatsMain.HPInc] = 20));
            Location.RunFrames(2);
            // The rise is measured before the old helmet is put back. The assertion comes after
            // the restore so that a failure still leaves the slot as before.
            float raised = player.MaxHp.Effective - maxHp;
            if (worn != null) gear.Equip(head, worn); else gear.RemoveItem(head);
            Location.RunFrames(2);

            Assert.Equal(30, raised);
        }

        [Fact]
        public void LockedGroundLootOpensWithItsKeyGivesARowThenAllAndIsSavedAsTaken()
        {
            Location.RunFrames(1);
            Location.LootPlaceholdersOutOfScene();
            ItemIcons();
            ProgressData progress = Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var states = Location.Resolve<GameplayStateMachine>();
            var inventory = Location.Resolve<Inventory>();
            var loot = Location.Resolve<LootController>();
            var row = new GameObject("LootItem");
            // The row prefab the loot window builds. It gets one rarity color entry for every
            // rarity, so any item's rarity has a color.
            Filled(row.AddComponent<LootItemController>()).RarityWithColors = System.Enum.GetValues<ItemRarity>().Select(r => new LootItemController.RarityWithColor { ItemRarity = r }).ToList();
            loot.LootItemPref = row;
            var chest = new GameObject("Chest");
            // The chest stays inactive while components are added. Unity defers Awake and OnEnable
            // on an inactive object, so the fields, the lock and the injection are all in place
            // when they run.
            chest.SetActive(false);
            GroundItemLootContainer container = Filled(chest.AddComponent<GroundItemLootContainer>());
            container.ItemPrototypes = new List<ItemPrototypeId> { ItemPrototypeId.HealingPotionSmall };
            container.Gold = 7;
            // With LootData cleared, the container holds only the listed potion and 7 gold.
            container.LootData = null;
            container.LockWithKey(ItemPrototypeId.SmallKey);
            // Placed at the hero, so a click on the chest is treated as within reach.
            chest.transform.position = Location.Hero.transform.position;
            Location.Container.Inject(container);
            chest.SetActive(true);
            Location.RunFrames(1);
            // The unique id is read after a frame. It is later checked among the picked-up ids
            // saved for the location.
            string id = container.UniqueId.Id;

            // Without the key, the click leaves the chest locked.
            container.OnPointerClick(null);
            Assert.True(container.Locked);
            inventory.TryAddItem(Repo.Items.Get(ItemPrototypeId.SmallKey));
            container.OnPointerClick(null);
            // With the key in the inventory, a click unlocks the chest, uses up the key and enters
            // the looting state.
            Assert.False(container.Locked || inventory.Contains(ItemPrototypeId.SmallKey));
            Assert.Equal(typeof(LootingState), states.ActiveStateType);

            int gold = Location.Player.Inventory.Gold;
            // Clicking the first row that holds an item takes it, which must empty the container.
            loot.LootList.GetComponentsInChildren<LootItemController>().First(x => x.Item != null).btnItem.onClick.Invoke();
            Assert.Empty(container.Items);
            // F ends looting. The gold is added, the game returns to the playing state and the
            // chest object is destroyed.
            Location.PressKey(KeyCode.F);
            Assert.Equal(gold + 7, Location.Player.Inventory.Gold);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            // Unity's == treats a destroyed object as null, so this checks the destruction.
            Assert.True(container == null);
            // Saving through the watcher records the taken ground loot under this location's name.
            Location.Resolve<ItemLootWatcherService>().UpdateProgress(progress);
            Assert.Contains(id, progress.DungeonData.GetDungeonState(Location.Resolve<LocationContainer>().LocationName).PickedUpBakedItemLootIds);
        }

        [Fact]
        public void InventoryStateOpensTheInventoryWhichRoutesUsesMovesAndDropsItems()
        {
            Location.RunFrames(1);
            Location.LootPlaceholdersOutOfScene();
            ItemIcons();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            QuickBarItemCell cell = Location.QuickBarItemCells()[0];
            var inventory = Location.Resolve<Inventory>();
            var gear = Location.Resolve<GearController>();
            // The first quick bar cell starts with a stack of 3 potions, so a picked-up potion
            // should merge there.
            cell.Item = Repo.Items.Get(ItemPrototypeId.HealingPotionSmall).With(x => ((Potion)x).Quantity = 3);
            Item[] cuffs = Enumerable.Range(0, 3).Select(_ => Repo.Items.Get(ItemPrototypeId.UnclesCuff)).ToArray();
            Item key = Repo.Items.Get(ItemPrototypeId.SmallKey);
            // A 20 by 20 placement that cannot fit in the bag, so it is expected to drop to the
            // ground as loot.
            cuffs[2].ContainerPlacement = new ContainerPlacement(20, 20);
            // The bag's contents are saved and the bag emptied. The end of the test puts them
            // back.
            Item[] bag = inventory.Generic.Items.ToArray();
            inventory.Generic.Clear();

            Location.PressKey(KeyCode.B);
            Assert.True(inventory.Generic.gameObject.activeSelf);
            // One add per route: the potion is expected to join the quick bar stack, the key to go
            // to quest items, the first cuff to be worn as the weapon, and the second cuff to land
            // in the bag.
            Assert.True(inventory.TryAddItem(Repo.Items.Get(ItemPrototypeId.HealingPotionSmall)) && inventory.TryAddItem(key) && inventory.TryAddItem(cuffs[0]) && inventory.TryAddItem(cuffs[1]));
            inventory.AddItemWithResidueDrop(cuffs[2]);
            Location.RunFrames(1);
            Assert.Equal(4, ((Potion)cell.Item).Quantity);
            Assert.Contains(key, Location.Player.GameData.InventoryData.QuestItems);
            Assert.Same(cuffs[0], gear.Weapon);
            Assert.Contains(cuffs[1], inventory.Generic.Items);
            Assert.Contains(Object.FindObjectsOfType<ItemLootContainerController>(), x => x.Items.Contains(cuffs[2]));

            // The input service's private action set is reached so the first item action can be
            // marked pressed for exactly one frame.
            var actions = (InputActionsSet)typeof(InputService).GetField("_inputActionsSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Location.Resolve<InputService>());
            actions.Item1.WasPressed = true;
            Location.RunFrames(1);
            actions.Item1.WasPressed = false;
            // The one frame of Item1 used a potion from the first cell: 4 became 3.
            Assert.Equal(3, ((Potion)cell.Item).Quantity);
            // A left click on the cell picks its potion up as the selected item.
            cell.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
            // The pointer rests over the bag's first cell.
            Vector3 at = inventory.Generic.transform.position;
            // The bag is moved under the pointer's world point, so the next click lands on its
            // first cell. The old position is restored at the end.
            inventory.Generic.transform.position = (Vector2)Assets.CodeBase.Common.Game.Camera.UICamera.ScreenToWorldPoint(Input.mousePosition);
            Location.RunFrames(1);
            // The click places the potion stack in the bag and picks up the cuff lying there, as a
            // swap.
            inventory.Generic.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
            Assert.Null(cell.Item);
            Assert.Contains(inventory.Generic.Items, x => x is Potion { Quantity: 3 });
            Assert.Same(cuffs[1], Selected.Item);
            // A click on the drop area drops the selected cuff to the ground and clears the
            // selection.
            Location.Resolve<DropArea>().CommonHandler.OnPointerClick(null);
            Assert.Null(Selected.Item);
            Assert.Contains(Object.FindObjectsOfType<ItemLootContainerController>(), x => x.Items.Contains(cuffs[1]));

            Location.PressKey(KeyCode.B);
            // Pressing B again hides the inventory.
            Assert.Equal(Inventory.StateType.Hidden, inventory.State);
            // Restores the scene: the worn cuff and the quest key are removed, the bag goes back
            // to its place, and its saved contents return.
            gear.RemoveItem(ItemPrototypeId.UnclesCuff);
            inventory.Quest.RemoveItem(key);
            inventory.Generic.transform.position = at;
            inventory.Generic.Clear();
            foreach (Item item in bag)
                inventory.Generic.TryAddItem(item, out _);
        }

        [Fact]
        public void Key2DrinksThePotionOnTheSecondQuickBarSlot()
        {
            Location.RunFrames(1);
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            // The second quick bar cell, index 1, which the Alpha2 key should use.
            QuickBarItemCell cell = Location.QuickBarItemCells()[1];
            cell.Item = Repo.Items.Get(ItemPrototypeId.HealingPotionSmall).With(x => ((Potion)x).Quantity = 3);

            // One press drinks one potion: 3 becomes 2. The cell is cleared afterwards for later
            // tests.
            Location.PressKey(KeyCode.Alpha2);

            Assert.Equal(2, ((Potion)cell.Item).Quantity);
            cell.Item = null;
        }

        [Fact]
        public void TheGoldWindowOpensTheBagWhereAClickPicksAnItemUpAndEscapeClosesItLeavingTheUI()
        {
            Location.RunFrames(1);
            ItemIcons();
            Booted.Resolve<IProgressService>().Progress = Location.Player.GameData;
            var states = Location.Resolve<GameplayStateMachine>();
            var inventory = Location.Resolve<Inventory>();
            Item cuff = Repo.Items.Get(ItemPrototypeId.UnclesCuff);
            // The cuff is placed straight into the bag so there is something to click.
            Assert.True(inventory.Generic.TryAddItem(cuff, out _));

            // As a stage dialog's line opens it.
            states.Enter<FillingGoldState>();
            // The click in the gold filling state picks the cuff up out of the bag. The selection
            // is then cleared so Escape only has the window to close.
            ClickInBag(cuff);
            Assert.Same(cuff, Selected.Item);
            Assert.DoesNotContain(cuff, inventory.Generic.Items);
            Selected.Item = null;
            Location.PressKey(KeyCode.Escape);
            // Escape must return to the playing state with the UI root still active.
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            Assert.True(Location.Resolve<Assets.CodeBase.View.UI.UIRoot>().gameObject.activeSelf);
        }

        /// <summary>The pointer over an item of the bag, then a left click on the bag as the event system passes it.</summary>
        internal static void ClickInBag(Item item)
        {
            // The bag resolved from the inventory is the one that receives the click.
            GenericInventory bag = Location.Resolve<Inventory>().Generic;
            // The placement's center is in the bag's local space. It is taken to world space
            // through the bag's transform, then to a screen point through the UI camera.
            Input.mousePosition = Assets.CodeBase.Common.Game.Camera.UICamera.WorldToScreenPoint(bag.transform.TransformPoint(item.ContainerPlacement.Position.center));
            bag.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });
        }

        [Fact]
        public void AWornWeaponLosesDurabilityWhenWalkedWithThenAscendsOrBreaks()
        {
            Location.RunFrames(1);
            var gear = Location.Resolve<GearController>();
            // The price list's inspector data: walking costs the weapon one durability.
            var costs = (Dictionary<ItemDurabilitySpender, List<DurabilityCost>>)typeof(DurabilityPriceList).GetField("_dataBySpender", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Booted.Resolve<DurabilityPriceList>());
            costs[ItemDurabilitySpender.Walking] = new List<DurabilityCost> { new DurabilityCost { ItemType = ItemType.Weapon, Spender = ItemDurabilitySpender.Walking, Cost = 1 } };
            var cuff = (Weapon)Repo.Items.Get(ItemPrototypeId.UnclesCuff);
            // With chances of 1, each loss of durability triggers an ascension roll, and the first
            // level's upgrade always succeeds. The expectations tie the level to a list entry with
            // a maximum of 3.
            cuff.Ascension = new Ascension { MaxLevel = 3, DurabilityChance = 1, DurabilityDataPerItemLevel = { new AscensionDataForLevel { UpgradeChance = 1 }, new AscensionDataForLevel() } };
            // The cuff must be worn, because the walking cost applies to weapons in gear.
            Assert.True(gear.TryAddItem(cuff, out _));

            // An entity with one unit of hero walk time, processed over the next frames.
            CreateItemEntity.Empty().AddHeroWalkTime(1);
            Location.RunFrames(2);
            // The first walk ascends the cuff to level 2 without breaking it.
            Assert.Equal(2, cuff.Ascension.Level);
            Assert.False(cuff.Ascension.Broken);
            // With durability left at 1, the next walk's cost of 1 is expected to break the cuff
            // and drop it back to level 1.
            cuff.Ascension.Durability = 1;
            CreateItemEntity.Empty().AddHeroWalkTime(1);
            Location.RunFrames(2);
            Assert.True(cuff.Ascension.Broken);
            Assert.Equal(1, cuff.Ascension.Level);

            costs.Remove(ItemDurabilitySpender.Walking);
            gear.RemoveItem(ItemPrototypeId.UnclesCuff);
        }

        [Fact]
        public void TheMillsSizeChangerShrinksItsItemsToOneCellAndAscendsEachOnce()
        {
            Location.RunFrames(1);
            var gameObject = new GameObject("PuzzleContainer");
            // The object stays inactive until its unique id, container and changer are set and
            // injected, so their Awake and OnEnable see those values.
            gameObject.SetActive(false);
            gameObject.AddComponent<UniqueId>().GenerateNewId();
            ConstrainedInventory container = gameObject.AddComponent<ConstrainedInventory>();
            ChangeItemSizeBehaviour changer = gameObject.AddComponent<ChangeItemSizeBehaviour>().With(x => x.ItemContainer = container);
            Location.Container.Inject(changer);
            gameObject.SetActive(true);
            Item cuff = Repo.Items.Get(ItemPrototypeId.UnclesCuff);
            // A maximum of 5 leaves room for the ascension the size change grants.
            cuff.Ascension = new Ascension { MaxLevel = 5 };
            // A 2 by 3 placement, which the change must bring down to 1 by 1.
            cuff.ContainerPlacement = new ContainerPlacement(2, 3);
            container.Items.Add(cuff);

            changer.ChangeSize();
            Location.RunFrames(2);
            // The object is destroyed after the frames have run but before the asserts, so it does
            // not linger if an assert fails.
            Object.Destroy(gameObject);

            Assert.Equal((1, 1), (cuff.ContainerPlacement.Width, cuff.ContainerPlacement.Height));
            Assert.Equal(2, cuff.Ascension.Level);
        }

        [Fact]
        public void DroppedLootIsSavedAndComesBackWhenTheLocationLoads()
        {
            Location.RunFrames(1);
            Location.LootPlaceholdersOutOfScene();
            // Sets up the loot container pool the residue spawner draws from.
            Location.LootContainerPool();
            ProgressData progress = Location.Player.GameData;
            var watcher = Location.Resolve<ItemLootWatcherService>();
            Item cuff = Repo.Items.Get(ItemPrototypeId.UnclesCuff);
            // The residue spawner drops the cuff to the ground inside a loot container. Its id is
            // what the reload must restore.
            Location.Resolve<ResidueSpawner>().TryAddItem(cuff, out _);
            Location.RunFrames(2);
            string id = Object.FindObjectsOfType<ItemLootContainerController>().Single(x => x.Items.Contains(cuff)).UniqueId.Id;

            // Saves the dropped loot into the player's progress before the containers go.
            watcher.UpdateProgress(progress);
            // Only non-ground containers are destroyed and compared. Ground containers belong to
            // the scene and are not recreated on load.
            ItemLootContainerController[] dropped = Object.FindObjectsOfType<ItemLootContainerController>().Where(x => x is not GroundItemLootContainer).ToArray();
            foreach (ItemLootContainerController loot in dropped)
                Object.Destroy(loot.gameObject);
            Location.RunFrames(1);
            // The location entered again holds only the ground loot still lying in it.
            ((List<ItemLootContainerController>)typeof(ItemLootWatcherService).GetField("_bakedLoot", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(watcher)).RemoveAll(x => !x);
            watcher.LoadProgress(progress);
            Location.RunFrames(1);

            ItemLootContainerController[] back = Object.FindObjectsOfType<ItemLootContainerController>().Where(x => x is not GroundItemLootContainer).ToArray();
            // The same number of containers must come back, one of them with the saved id and only
            // the cuff.
            Assert.Equal(dropped.Length, back.Length);
            Assert.Contains(back, x => x.UniqueId.Id == id && x.Items.Single() == cuff);
        }

        /// <summary>The item icon prefab the grid places and the quest inventory's row prefab, UI objects as the inspector holds them.</summary>
        private static void ItemIcons()
        {
            // Prefabs are replaced only when they lack the needed component or a RectTransform, so
            // repeated calls across tests keep the first setup.
            if (!ItemGameCache.Instance.ItemGoPref.GetComponent<ItemGameObject>())
                ItemGameCache.Instance.ItemGoPref = Filled(new GameObject("ItemGo").AddComponent<ItemGameObject>()).gameObject;
            QuestInventory quest = Location.Resolve<QuestInventory>();
            if (!(quest.EntryPrefab.transform is RectTransform))
                quest.EntryPrefab = Filled(new GameObject("QuestEntry", typeof(RectTransform)).AddComponent<QuestItemEntry>());
        }

        /// <summary>
        /// Fills the component's inspector fields through the host's private static
        /// FillInspectorFields, called by reflection with the component and 3, and returns the same
        /// component so calls can be chained.
        /// </summary>
        private static T Filled<T>(T component) where T : Component
        {
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { component, 3 });
            return component;
        }
    }
}
