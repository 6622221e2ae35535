/*
 * Reacts when EnchantEffect is added to an effect entity. For each such effect that has an
 * Element, it shows that element on every visible cursor. It acts only when the component is
 * added, while hiding is polled each frame by the matching hide system.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Skills.Cursor
{
    public class ShowEnchantOnCursorSystem : ReactiveSystem<EffectEntity>
    {
        private readonly IGroup<GameEntity> _cursors;

        public ShowEnchantOnCursorSystem(EffectContext effects, GameContext game)
            : base(effects)
        {
            _cursors =
                game.GetGroup(GameMatcher.AllOf(GameMatcher.Cursor).NoneOf(GameMatcher.CombatCursorHidden));
        }

        protected override ICollector<EffectEntity> GetTrigger(IContext<EffectEntity> context) =>
            context.CreateCollector(EffectMatcher.EnchantEffect.Added());

        /// <summary>
        /// Effects without an Element are skipped.
        /// </summary>
        protected override bool Filter(EffectEntity effect) => effect.hasElement;

        protected override void Execute(List<EffectEntity> effects)
        {
            // When one batch holds several effects, each cursor ends up showing the element of the
            // last effect in the list.
            foreach (var effect in effects)
            {
                foreach (var cursor in _cursors)
                {
                    cursor.Cursor.ShowEnchant(effect.Element);
                }
            }
        }
    }
}
