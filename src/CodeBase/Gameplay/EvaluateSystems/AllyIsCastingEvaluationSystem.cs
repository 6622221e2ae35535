/*
 * Answers whether any monster entity at the given ally position is currently casting. It scans
 * every entity that has an ally position, is a game monster and is affectable.
 */
using CodeBase.Gameplay.Bosses.Common.Summon;
using Common.Evaluation;
using Entitas;

namespace CodeBase.Gameplay.EvaluateSystems
{
    public class AllyIsCastingEvaluationSystem : IEvaluateSystem<bool>
    {
        private readonly AllyPosition _ally;
        private readonly IGroup<BossEntity> _activeTeleportPoints;
        private readonly IGroup<GameEntity> _allies;

        public AllyIsCastingEvaluationSystem(GameContext game, AllyPosition ally)
        {
            _ally = ally;
            _allies = game.GetGroup(GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster, GameMatcher.Affectable));
        }
        
        public bool Evaluate()
        {
            foreach (GameEntity ally in _allies)
            {
                if (ally.AllyPosition == _ally && ally.isCasting)
                {
                    return true;
                }
            }
            
            // Also returns false when no entity matches the requested position.
            return false;
        }
    }
}
