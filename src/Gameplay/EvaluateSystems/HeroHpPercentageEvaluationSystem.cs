/*
 * Returns the hero's current health fraction, or 1 when no affectable hero exists; Entitas
 * GetSingleEntity throws if more than one hero matches.
 */
using Entitas;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class HeroHpPercentageEvaluationSystem : IEvaluateSystem<float>
    {
        private readonly IGroup<GameEntity> _heroes;

        public HeroHpPercentageEvaluationSystem(
            GameContext game
        )
        {
            _heroes = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.Hero,
                GameMatcher.Affectable));
        }

        public float Evaluate()
        {
            return _heroes.GetSingleEntity()?.Affectable.CurrentHpPercentage ?? 1;
        }
    }
}
