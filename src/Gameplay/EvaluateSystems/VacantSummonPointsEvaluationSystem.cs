/*
 * Lists the boss summon points whose spot the enemy pack controller reports as vacant. The list is
 * recomputed on each call from the boss-context group of summon points that have an ally position.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;
using Gameplay;
using Gameplay.Bosses;
using Infrastructure.Injection;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class VacantSummonPointsEvaluationSystem : IEvaluateSystem<List<BossEntity>>
    {
        private readonly LazyResolve<EnemyPackController> _enemyPack;
        private readonly IGroup<BossEntity> _summonPoints;

        public VacantSummonPointsEvaluationSystem(BossContext boss, LazyResolve<EnemyPackController> enemyPack)
        {
            _enemyPack = enemyPack;
            _summonPoints = boss.GetGroup(BossMatcher.AllOf(
                BossMatcher.SummonPoint,
                BossMatcher.AllyPosition,
                BossMatcher.BossDependant));
        }

        public List<BossEntity> Evaluate()
        {
            // Builds a new list on every call; the controller is reached through LazyResolve.Value
            // only when there is at least one point to test.
            return _summonPoints.GetEntities()
                .Where(x => _enemyPack.Value.IsSpotVacant(x.SummonPoint.transform)).ToList();
        }
    }
}
