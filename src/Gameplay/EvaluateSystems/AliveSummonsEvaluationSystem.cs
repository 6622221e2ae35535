/*
 * Returns the summoned allies currently in play: game entities with an ally position, a conductor,
 * a summon marker and an affectable, read from a live Entitas group on each call.
 */
using Entitas;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class AliveSummonsEvaluationSystem : IEvaluateSystem<GameEntity[]>
    {
        private readonly IGroup<GameEntity> _allies;

        public AliveSummonsEvaluationSystem(
            GameContext game
        )
        {
            _allies = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.AllyPosition,
                GameMatcher.Conductor,
                GameMatcher.Summon,
                GameMatcher.Affectable));
        }

        public GameEntity[] Evaluate()
        {
            return _allies.GetEntities();
        }
    }
}
