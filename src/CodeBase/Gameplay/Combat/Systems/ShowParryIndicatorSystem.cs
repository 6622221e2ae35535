/*
 * Shows the parry indicator when an attack entity gains BeforeParryCheckTiming. The indicator is
 * placed at the attack's world position and given that timing value. It only appears while some
 * affectable entity has ParryHintActive.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules.ParryIndication;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Combat.Systems
{
    public class ShowParryIndicatorSystem : ReactiveSystem<AttackEntity>
    {
        private readonly IGroup<GameEntity> _parryHintes;
        private readonly LazyResolve<ParryIndicator> _parryIndicator;

        public ShowParryIndicatorSystem
            (IContext<AttackEntity> context, GameContext game, LazyResolve<ParryIndicator> parryIndicator ) : base(context)
        {
            _parryHintes = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Affectable, GameMatcher.ParryHintActive));

            _parryIndicator = parryIndicator;
        }

        protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
            context.CreateCollector(AttackMatcher.BeforeParryCheckTiming.Added());

        /// <summary>
        /// Attacks without a world position are dropped, because Show needs one.
        /// </summary>
        protected override bool Filter(AttackEntity entity) =>
            entity.hasBeforeParryCheckTiming && entity.hasWorldPosition;

        protected override void Execute(List<AttackEntity> entities)
        {
            // The outer loop runs over hint entities. With no active hint nothing is shown, and
            // with two active hints each attack is shown twice.
            foreach (GameEntity affectable in _parryHintes)
                foreach (AttackEntity attack in entities) 
                    _parryIndicator.Value.Show(attack.WorldPosition, attack.BeforeParryCheckTiming);
        }
    }
}
