/*
 * Reports the phase of the single entity carrying a phase component, falling back to
 * BossPhase.Unknown when none exists.
 */
using Entitas;
using Gameplay.Bosses;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class BossPhaseEvaluationSystem : IEvaluateSystem<BossPhase>
    {
        private readonly IGroup<GameEntity> _bosses;

        public BossPhaseEvaluationSystem(GameContext game)
        {
            _bosses = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.Phase));
        }

        public BossPhase Evaluate()
        {
            return _bosses.GetSingleEntity()?.Phase ?? BossPhase.Unknown;
        }
    }
}
