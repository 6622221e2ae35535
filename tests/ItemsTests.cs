using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.Inventory;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Mechanics.GoldenPouring;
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
    public class ItemsTests
    {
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
    }
}
