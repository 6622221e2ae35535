/*
 * Watches game entities for damage aimed at or caused by the hero and records each hit as an item
 * durability-spender entity. An entity qualifies once it has DamageDealt, Target, Producer and
 * Origin, its origin is not Effect, and the damage is above float.Epsilon. A hit produced by the
 * hero's affectable gives DamageInflicted, and a hit on it gives DamageReceived.
 */
using CodeBase.View.Controllers.Hero;
using Entitas;
using Infrastructure.Injection;
using Mechanics;
using ModestTree;
using System.Collections.Generic;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class CreateDurabilityDamageSpenderSystem : ReactiveSystem<GameEntity>
    {
        private LazyResolve<HeroController> _hero;

        public CreateDurabilityDamageSpenderSystem(GameContext context, LazyResolve<HeroController> hero) 
            : base(context) => 
            _hero = hero;

        /// <summary>
        /// The collector fires when any one of the four components is added, and the filter then
        /// requires all four, so the order in which they are attached does not matter.
        /// </summary>
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.DamageDealt.Added(), GameMatcher.Origin.Added(), 
                GameMatcher.Producer.Added(), GameMatcher.Target.Added());

        protected override bool Filter(GameEntity entity) =>
            entity.hasDamageDealt && entity.hasTarget && entity.hasProducer && entity.hasOrigin &&
            entity.Origin != DamageOrigin.Effect && 
            entity.DamageDealt > float.Epsilon;

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var damageEntity in entities)
            {
                // The two checks are independent, so a hit where the hero is both producer and
                // target creates two entities. Unlike the block, parry and walk spenders, these
                // entities get no DurabilityStep.
                if (damageEntity.Producer == _hero.Value.Affectable)
                    CreateItemEntity.Empty().AddDurabilitySpender(ItemDurabilitySpender.DamageInflicted);
                if (damageEntity.Target == _hero.Value.Affectable)
                    CreateItemEntity.Empty().AddDurabilitySpender(ItemDurabilitySpender.DamageReceived);
            }
        }
    }
}
