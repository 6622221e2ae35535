/*
 * Reports the position of the currently active teleport point by watching the boss-context group
 * of entities that are teleport points, active and boss-dependant.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.Bosses.Common.Teleport;
using Entitas;
using Gameplay;
using Gameplay.Bosses;
using Gameplay.Bosses.Common.WorldContext;
using Infrastructure.Injection;
using Common.Evaluation;

namespace Gameplay.EvaluateSystems
{
    public class ActiveTeleportPointEvaluationSystem : IEvaluateSystem<TeleportPosition>
    {
        private readonly IGroup<BossEntity> _activeTeleportPoints;

        public ActiveTeleportPointEvaluationSystem(BossContext boss, LazyResolve<EnemyPackController> enemyPack)
        {
            _activeTeleportPoints = boss.GetGroup(BossMatcher.AllOf(
                BossMatcher.TeleportPoint,
                BossMatcher.Active,
                BossMatcher.BossDependant));
        }

        public TeleportPosition Evaluate()
        {
            // Entitas GetSingleEntity throws when more than one entity matches, so exactly one
            // such active point is expected when this is called.
            return _activeTeleportPoints.GetSingleEntity().TeleportPoint.Position;
        }
    }
}
