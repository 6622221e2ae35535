/*
 * Applies the result of a successful ascension roll to items flagged LeveledUp. Below the maximum
 * level, the ascension level rises by one, stats are re-rolled, the item level is refreshed, and a
 * separate refresh-request entity is created so stats get recalculated. At the maximum level,
 * durability is only refilled. In both cases the success display plays and the entity is marked
 * destructed.
 */
using BalanceData.StatsBase;
using CodeBase;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.StaticData;
using CodeBase.StaticData.Parsing.DataBundles;
using CodeBase.View.Controllers.Hero;
using Entitas;
using System.Collections.Generic;
using Assets.CodeBase;
using Assets.CodeBase.Gameplay.Balance;
using Assets.CodeBase.Gameplay.EffectProcessing.Items;
using Assets.CodeBase.Gameplay.Factories.Items;
using Assets.CodeBase.Gameplay.Managers;
using Assets.CodeBase.Gameplay.Managers.BaseStats;
using Assets.CodeBase.Gameplay.Mechanics.ItemEffects;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View;
using Gameplay.Managers.Loot;
using Gameplay.Managers.Loot.StatGenerator;
using Gameplay.Mechanics.Items;
using Gameplay.Systems.Saver;
using Infrastructure.Injection;
using View.Controllers.ItemResolve;
using Random = UnityEngine.Random;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class LevelUpItemAscensionSystem : ReactiveSystem<ItemEntity>
    {
        /// <summary>
        /// The chance that a weapon gets extra stats rather than higher base stats.
        /// </summary>
        private const float UpgradeExtraStatsProbability = .8f;

        private readonly LazyResolve<IItemResolveDisplay> _itemResolveDisplay;
        private readonly AffectionContext _affections;

        private readonly IStatsRandomizer _durabilityRandomizer = new AscensionDurabilityRandomizer();
        private readonly IStatsRandomizer _extraStatsRandomizer = new WeightedStatGeneratorOnAscension();
        private readonly IStatsRandomizer _baseStatsRandomizer = new BaseStatsIncreaseRandomizer();

        private WeightedStatGenerator _statGenerator;
        private readonly ISoundService _sounds;

        /// <summary>
        /// The display is resolved lazily and is first needed in Execute.
        /// </summary>
        public LevelUpItemAscensionSystem(ItemContext items, AffectionContext affections,
            LazyResolve<IItemResolveDisplay> itemResolveDisplay) : base(
            items)
        {
            _affections = affections;
            _itemResolveDisplay = itemResolveDisplay;
        }

        /// <summary>
        /// Fires when LeveledUp is added; Filter then checks the flag, the ascension and the item
        /// again.
        /// </summary>
        protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
            context.CreateCollector(ItemMatcher.LeveledUp.Added());

        protected override bool Filter(ItemEntity entity) =>
            entity.isLeveledUp && entity.hasAscension && entity.hasItem;

        protected override void Execute(List<ItemEntity> entities)
        {
            foreach (ItemEntity itemEntity in entities)
            {
                // At or above the maximum level, the level is left unchanged and durability is
                // refilled to its maximum.
                if (itemEntity.Ascension.Level >= itemEntity.Ascension.MaxLevel)
                {
                    itemEntity.Ascension.Durability = itemEntity.Ascension.MaxDurability;
                }
                else
                {
                    itemEntity.Ascension.Level += 1;
                    IncreaseRandomStats(itemEntity);
                    // Stats are re-rolled at the new level before the item level refresh and
                    // before the recalculation request.
                    itemEntity.Item.RefreshLevel();
                    RequestStatRecalculate(
                        itemEntity.Item); // used to recalculate entire item hierarchy (effects & affections)
                }
                
                _itemResolveDisplay.Value.PlaySuccess(itemEntity.Item.Graphics.InventoryImage);
                itemEntity.isDestructed = true;
            }
        }

        /// <summary>
        /// Creates a new item entity that holds the same Item with RequestItemRefresh set, instead
        /// of flagging the leveled-up entity, which is marked destructed right afterwards.
        /// </summary>
        private void RequestStatRecalculate(Item item) =>
            CreateItemEntity.Empty()
                .AddItem(item)
                .isRequestItemRefresh = true;


        /// <summary>
        /// Durability is always re-rolled, and then exactly one of extra or base stats is rolled.
        /// Non-weapons always get extra stats. Weapons get extra stats when Random.value is at most
        /// 0.8: a roll of 0.5 gives extra stats, and 0.85 gives base stats.
        /// </summary>
        private void IncreaseRandomStats(ItemEntity entity)
        {
            _durabilityRandomizer.Randomize(entity.Item);
            if (Random.value <= UpgradeExtraStatsProbability || !entity.Item.IsWeapon())
            {
                _extraStatsRandomizer.Randomize(entity.Item);
                return;
            }

            _baseStatsRandomizer.Randomize(entity.Item);
        }
    }
}
