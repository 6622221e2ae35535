using Assets.CodeBase.Data;
using Assets.CodeBase.Data.Inventory;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Wiki;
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
    }
}
