/*
 * Settles ascension resolve requests with one random roll per item. Success flags LeveledUp, which
 * drives the level-up systems, and failure flags Broken. In both cases the request flag is cleared
 * so the item is not rolled again. The chance comes from the item's per-level ascension table plus
 * a hero stat.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.StaticData;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Gameplay.Components;
using Gameplay.Mechanics.Items;
using Infrastructure.Injection;
using Mechanics;
using Sirenix.Utilities;
using Random = UnityEngine.Random;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class ResolveAscensionSystem : ReactiveSystem<ItemEntity>
    {
        /// <summary>
        /// The hero controller is resolved lazily, when a chance is first computed.
        /// </summary>
        private readonly LazyResolve<HeroController> _hero;

        public ResolveAscensionSystem(
            ItemContext items, 
            LazyResolve<HeroController> hero, 
            Assets.CodeBase.Sound.ISoundService sounds) : base(items) =>
            _hero = hero;

        protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
            context.CreateCollector(ItemMatcher.AscensionResolveRequest.Added());

        protected override bool Filter(ItemEntity entity) =>
            entity.isAscensionResolveRequest && entity.hasAscension && entity.hasItem;

        protected override void Execute(List<ItemEntity> entities)
        {
            foreach (ItemEntity itemEntity in entities)
            {
                if (Random.Range(0f, 1f) < LevelUpChance(itemEntity.Item)) 
                    itemEntity.isLeveledUp = true;
                else 
                    itemEntity.isBroken = true;
                
                itemEntity.isAscensionResolveRequest = false;
            }
        }

        /// <summary>
        /// With no table data the chance is 0, so the roll always fails. Otherwise the row for the
        /// current level is used, capped at the last row, and the hero's effective Luck (for rings)
        /// or SkillPower (for other items) is added. Example: level 5 with 3 rows reads row index
        /// 2, and an UpgradeChance of 0.3 plus a 0.1 stat gives 0.4. Sums above 1 always succeed.
        /// </summary>
        private float LevelUpChance(Item item)
        {
            List<AscensionDataForLevel> data = item.Ascension.DurabilityDataPerItemLevel;
            if (data.IsNullOrEmpty()) return 0;
            
            StatsMain luckType = item.IsRing() ? StatsMain.Luck : StatsMain.SkillPower;
            float heroLuck = _hero.Value.Affectable.MainStats[luckType].Effective;
            
            return data[Math.Min(item.Ascension.Level, data.Count) - 1].UpgradeChance + heroLuck;
        }
    }
}
