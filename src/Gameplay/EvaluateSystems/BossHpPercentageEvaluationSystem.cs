/*
 * Gives the boss's current health fraction, or 1.0 (full health) when no affectable boss exists.
 */
using System.Linq;
using Entitas;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class BossHpPercentageEvaluationSystem : IEvaluateSystem<float>
    {
        private readonly IGroup<GameEntity> _bosses;

        public BossHpPercentageEvaluationSystem(
            GameContext game
        )
        {
            _bosses = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.Boss,
                GameMatcher.Affectable));
        }

        public float Evaluate()
        {
            if (_bosses.count == 0)
                return 1.0f;
            // With several bosses, only the first one the group enumerates is read.
            return _bosses.AsEnumerable().First().Affectable.CurrentHpPercentage;
        }
    }
}
