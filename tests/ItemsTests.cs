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
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using CodeBase.Data;
using Data.Services;
using Gameplay.BehaviourModules.Objects;
using Gameplay.GridItemContainers;
using Gameplay.Managers.Loot;
using Mechanics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ItemsTests : System.IDisposable
    {
        // The progress in play before each test, given back after it (the location's player plays on it).
        private readonly ProgressData _progress = Booted.Resolve<IProgressService>().Progress;

        public void Dispose() => Booted.Resolve<IProgressService>().Progress = _progress;

        private static ProgressData NewGame(string profile)
        {
            ProgressData progress = null;
            Booted.Resolve<IReadWriteProgressService>().ReadOrInitialize(profile).Then(p => progress = p);
            Booted.Resolve<IProgressService>().Progress = progress;
            return progress;
        }

        [Fact]
        public void NewGameGetsTheStartKit()
        {
            ProgressData progress = NewGame("items-start-kit");

            Assert.Contains(progress.GearData.Slots, s => s.Item is Weapon w && w.PrototypeId == (int)ItemPrototypeId.UnclesCuff);
            Assert.IsType<Potion>(progress.InventoryData.ItemQuickSlots[0]);
            Assert.Equal(WikiId.FastStrikes, Assert.Single(progress.WikiData.KnownEntries).Id);
        }

        [Fact]
        public void KilledMonsterLootIsGeneratedFromItsLootData()
        {
            var context = new GameObject("Loot").AddComponent<DropLootController>();
            Booted.Container.Inject(context);

            var loot = Repo.Enemies.Get(MonsterTypeId.HairyMidget).LootData.Generate(context);

            Item item = Assert.Single(loot.Items);
            Assert.Equal((int)ItemPrototypeId.UnclesCuff, item.PrototypeId);
            Assert.False(item.IsPrototype);
            Assert.True(item.Price > 0);
            Assert.NotNull(item.Ascension);
            Assert.Equal(3, loot.Gold);
        }

        [Fact]
        public void WikiEntryUnlocksOnceAndIsMarkedRead()
        {
            NewGame("items-wiki");
            var wiki = Booted.Resolve<IWikiService>();

            wiki.AddEntry(WikiId.Dodge, silent: true);
            wiki.AddEntry(WikiId.Dodge, silent: true);
            Assert.True(wiki.HasUnreadEntries());
            wiki.ReadEntry(WikiId.Dodge);
            wiki.ReadEntry(WikiId.FastStrikes);

            Assert.Equal(2, wiki.GetKnownEntries().Count);
            Assert.False(wiki.HasUnreadEntries());
        }

        [Fact]
        public void StackablesMergeIntoTheGridAndLeaveTheRest()
        {
            var bag = new ContainerModel(new ContainerData(1, 1));
            var first = (Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall);
            var second = (Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall);
            first.Quantity = 4;
            second.Quantity = 3;

            Assert.True(bag.TryAddItem(first, out _));
            Assert.False(bag.TryAddItem(second, out bool merged, out Item residue));

            Assert.False(merged);
            Assert.Equal(5, first.Quantity);
            Assert.Same(second, residue);
            Assert.Equal(2, second.Quantity);
        }

        [Fact]
        public void QuestAdvancesCompletesOrIsDeclined()
        {
            QuestData quests = NewGame("items-quests").QuestData;
            var service = Booted.Resolve<IQuestService>();

            service.SetActiveQuestStep(QuestId.UnclesTask, QuestStepId.GoToGreedfortCircus);
            service.SetActiveQuestStep(QuestId.UnclesTask, QuestStepId.DealWithBeasts);
            service.SetActiveQuestStep(QuestId.OldSailorsTask, QuestStepId.FindOldSailorsBrother);
            Assert.Equal(QuestStepId.DealWithBeasts, quests.ActiveQuests.Find(q => q.Id == QuestId.UnclesTask).ActiveStep.Id);
            service.SetQuestComplete(QuestId.UnclesTask);
            service.SetQuestDecline(QuestId.OldSailorsTask);

            Assert.Empty(quests.ActiveQuests);
            QuestStepByStep done = Assert.Single(quests.CompletedQuests);
            Assert.Equal(new[] { QuestStepId.GoToGreedfortCircus, QuestStepId.DealWithBeasts }, done.CompletedStep.Select(s => s.Id));
        }

        [Fact]
        public void GoldPouringMakesAnItemGoldenForGold()
        {
            var pouring = Location.Resolve<ItemPouringGoldService>();
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            player.Inventory.Gold = 5000;
            Item cuff = Repo.Items.Get(ItemPrototypeId.UnclesCuff).With(x => x.Price = 10);

            pouring.MakeGolden(cuff);
            Assert.True(cuff.Ascension.Golden);
            Assert.Equal(5000 - 70, player.Inventory.Gold);
        }

        [Fact]
        public void EquippedGearAddsItsStatsAndAFullSetItsBonusUntilUnequipped()
        {
            var gear = Location.Resolve<GearController>();
            Location.FillSkillCellFormations();
            Location.RunFrames(1);
            Assets.CodeBase.Gameplay.Player player = Location.Player;
            Booted.Resolve<IProgressService>().Progress = player.GameData;
            Dictionary<StatsMain, StatValue> stats = player.Stats.Main;
            Item[] set = { new Helmet(), new ChestArmor(), new Gloves(), new Boots(), new Weapon { MoveSetConfig = Resources.Load<MoveSetConfig>("Gameplay/WeaponMoveSets/Fists/fistsMoveSetConfig") }, new Offhand { HoldingSkill = new HoldingSkill { StaminaDrain = 1 } } };
            GearSlot[] slots = new[] { GearSlotTypeId.Head, GearSlotTypeId.Body, GearSlotTypeId.Gloves, GearSlotTypeId.Boots, GearSlotTypeId.Weapon, GearSlotTypeId.Offhand }.Select(s => player.GameData.GearData.SlotsByType[s]).ToArray();
            Item[] worn = slots.Select(s => s.Item).ToArray();
            float armor = stats[StatsMain.Armor].Effective - worn.Sum(x => x?.Stats[StatsMain.Armor] ?? 0), strength = stats[StatsMain.Strength].Effective;

            for (int i = 0; i < set.Length; i++)
                gear.Equip(slots[i], set[i].Clone().With(x => x.ArmorSetType = ArmorSetType.Heavy).With(x => x.Stats[StatsMain.Armor] = 2));
            Location.RunFrames(2);
            Assert.Equal(armor + 12, stats[StatsMain.Armor].Effective);
            Assert.Equal(strength + 10, stats[StatsMain.Strength].Effective);

            gear.RemoveItem(slots[0]);
            Location.RunFrames(2);
            Assert.Equal(armor + 10, stats[StatsMain.Armor].Effective);
            Assert.Equal(strength, stats[StatsMain.Strength].Effective);
            for (int i = 0; i < slots.Length; i++)
                if (worn[i] != null) gear.Equip(slots[i], worn[i]); else if (slots[i].Item != null) gear.RemoveItem(slots[i]);
            Location.RunFrames(2);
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
            Filled(row.AddComponent<LootItemController>()).RarityWithColors = System.Enum.GetValues<ItemRarity>().Select(r => new LootItemController.RarityWithColor { ItemRarity = r }).ToList();
            loot.LootItemPref = row;
            var chest = new GameObject("Chest");
            chest.SetActive(false);
            GroundItemLootContainer container = Filled(chest.AddComponent<GroundItemLootContainer>());
            container.ItemPrototypes = new List<ItemPrototypeId> { ItemPrototypeId.HealingPotionSmall };
            container.Gold = 7;
            container.LootData = null;
            container.LockWithKey(ItemPrototypeId.SmallKey);
            chest.transform.position = Location.Hero.transform.position;
            Location.Container.Inject(container);
            chest.SetActive(true);
            Location.RunFrames(1);
            string id = container.UniqueId.Id;

            container.OnPointerClick(null);
            Assert.True(container.Locked);
            inventory.TryAddItem(Repo.Items.Get(ItemPrototypeId.SmallKey));
            container.OnPointerClick(null);
            Assert.False(container.Locked || inventory.Contains(ItemPrototypeId.SmallKey));
            Assert.Equal(typeof(LootingState), states.ActiveStateType);

            int gold = Location.Player.Inventory.Gold;
            loot.LootList.GetComponentsInChildren<LootItemController>().First(x => x.Item != null).btnItem.onClick.Invoke();
            Assert.Empty(container.Items);
            loot.BtnGrabAll.onClick.Invoke();
            Location.RunFrames(1);
            Assert.Equal(gold + 7, Location.Player.Inventory.Gold);
            Assert.Equal(typeof(PlayingState), states.ActiveStateType);
            Assert.True(container == null);
            Location.Resolve<ItemLootWatcherService>().UpdateProgress(progress);
            Assert.Contains(id, progress.DungeonData.GetDungeonState(Location.Resolve<LocationContainer>().LocationName).PickedUpBakedItemLootIds);
        }

        /// <summary>The item icon prefab the grid places and the quest inventory's row prefab, UI objects as the inspector holds them.</summary>
        private static void ItemIcons()
        {
            if (!ItemGameCache.Instance.ItemGoPref.GetComponent<ItemGameObject>())
                ItemGameCache.Instance.ItemGoPref = Filled(new GameObject("ItemGo").AddComponent<ItemGameObject>()).gameObject;
            QuestInventory quest = Location.Resolve<QuestInventory>();
            if (!(quest.EntryPrefab.transform is RectTransform))
                quest.EntryPrefab = Filled(new GameObject("QuestEntry", typeof(RectTransform)).AddComponent<QuestItemEntry>());
        }

        private static T Filled<T>(T component) where T : Component
        {
            typeof(Start.Host).GetMethod("FillInspectorFields", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { component, 3 });
            return component;
        }
    }
}
