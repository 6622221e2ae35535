/*
 * Each frame, hides the next-hit modifier on every cursor not marked CombatCursorHidden, but only
 * while no affection entity has a NextHitModifier.
 */
using Entitas;

namespace CodeBase.Gameplay.Combat.Systems
{
    public class HideNextHitModifierCursorSystem : IExecuteSystem
    {
        private readonly IGroup<AffectionEntity> _nextHitModifiers;
        private readonly IGroup<GameEntity> _cursors;

        public HideNextHitModifierCursorSystem(GameContext game, AffectionContext effects)
        {
            _cursors = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Cursor)
                .NoneOf(GameMatcher.CombatCursorHidden));

            _nextHitModifiers = effects.GetGroup(AffectionMatcher.NextHitModifier);
        }

        public void Execute()
        {
            // The empty-group check runs once per cursor; with no visible cursors nothing is
            // called.
            foreach (GameEntity cursor in _cursors)
                if (_nextHitModifiers.count == 0)
                    cursor.Cursor.HideNextHitModifier();
        }
    }
}
