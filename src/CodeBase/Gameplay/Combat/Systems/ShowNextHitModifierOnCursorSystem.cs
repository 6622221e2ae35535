/*
 * Reacts to a NextHitModifier being added to an affection entity by showing the modifier on every
 * cursor not marked CombatCursorHidden. The companion hide system clears it again once no modifier
 * remains.
 */
using System.Collections.Generic;
using Entitas;

namespace CodeBase.Gameplay.Combat.Systems
{
    public class ShowNextHitModifierOnCursorSystem : ReactiveSystem<AffectionEntity>
    {
        private readonly IGroup<GameEntity> _cursors;

        public ShowNextHitModifierOnCursorSystem(AffectionContext affections, GameContext game) : base(affections)
        {
            _cursors = game.GetGroup
            (GameMatcher
                .AllOf(GameMatcher.Cursor)
                .NoneOf(GameMatcher.CombatCursorHidden));
        }

        protected override ICollector<AffectionEntity> GetTrigger(IContext<AffectionEntity> context) =>
            context.CreateCollector(AffectionMatcher.NextHitModifier.Added());

        /// <summary>
        /// Drops entities that lost the component again between collection and execution.
        /// </summary>
        protected override bool Filter(AffectionEntity affection) =>
            affection.hasNextHitModifier;

        protected override void Execute(List<AffectionEntity> affections)
        {
            // The show call repeats for each collected affection, so two modifiers added in one
            // frame call it twice per cursor.
            foreach (AffectionEntity affection in affections)
                foreach (GameEntity cursor in _cursors)
                    cursor.Cursor.ShowNextHitModifier();
        }
    }
}
