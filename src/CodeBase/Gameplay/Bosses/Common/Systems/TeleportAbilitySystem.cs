/*
 * Moves a boss to a random free teleport point when a teleport ability becomes active. Free points
 * and current points are the same point entities, split by the Active flag. For each triggered
 * ability, the Active flag moves from the current point to a randomly picked free one, and the
 * boss's TeleportBehaviour is sent to the new point.
 */
using System.Collections.Generic;
using Common.Extensions;
using Entitas;
using CodeBase.Common.Systems;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses.Common;
using CodeBase.Gameplay.Common;
using Gameplay.Components;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
    public class TeleportAbilitySystem : BufferedReactiveSystem<BossEntity, BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;
        private readonly IGroup<BossEntity> _freeTeleportPoints;
        private readonly IGroup<BossEntity> _currentTeleportPoints;

        public TeleportAbilitySystem(GameContext game, BossContext boss) : base(boss)
        {
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.Affectable));
                
            _freeTeleportPoints = boss.GetGroup(BossMatcher
                .AllOf(BossMatcher.BossDependant, BossMatcher.TeleportPoint)
                .NoneOf(BossMatcher.Active));

            _currentTeleportPoints = boss.GetGroup(BossMatcher
                .AllOf(BossMatcher.BossDependant, BossMatcher.TeleportPoint, BossMatcher.Active));
        }

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
            context.CreateCollector(BossMatcher.AllOf(BossMatcher.TeleportAbility, BossMatcher.Index, BossMatcher.ActiveAbility)
                .Added());

        /// <summary>
        /// The collector only records that the components were added, so this check runs again in
        /// case the flag was removed before the system ran.
        /// </summary>
        protected override bool Filter(BossEntity entity) => entity.isActiveAbility;

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (var ability in abilities)
            {
                foreach (var monster in _bosses)
                foreach (var currentTeleportPoint in _currentTeleportPoints.GetEntities(Buffer))
                {
                    ability.isReady = false;
                    BossEntity nextPointEntity = _freeTeleportPoints.GetRandomEntity();
                    
                    // An unusable pick ends the whole Execute, so later abilities in the list are
                    // not handled this pass. The ability has already been marked not ready.
                    if (nextPointEntity.IsSafeEnabled() == false)
                    {
                        return;
                    }
                    
                    nextPointEntity.isActive = true;
                    currentTeleportPoint.isActive = false;
                    var teleportBehaviour = monster.GameMonster.GetBehaviour<TeleportBehaviour>();
                    if (teleportBehaviour != null)
                        teleportBehaviour.TeleportTo(ability.Index, nextPointEntity.TeleportPoint);
                }
            }
        }
    }
}
