/*
 * Fires a boss's custom projectile attack when an ability entity gains the projectile ability,
 * projectile params and active-ability components. Each triggered ability is applied to every
 * affectable conducting boss whose monster has a ThrowCustomProjectiles behaviour. The ability
 * then goes on cooldown if it defines a duration.
 */
using System.Collections.Generic;
using Common.Extensions;
using Entitas;
using CodeBase.Common.Systems;
using Assets.CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using CodeBase.Gameplay.Projectiles;
using Common.Timers;
using Common.Timers.Cooldowns;
using Gameplay.Components;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
    public class ThrowCustomProjectilesSystem : ReactiveSystem<BossEntity>
    {
        private readonly IGroup<GameEntity> _bosses;

        public ThrowCustomProjectilesSystem(GameContext game, BossContext boss) : base(boss)
        {
            _bosses = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable));
        }

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
            context.CreateCollector(BossMatcher
                .AllOf(BossMatcher.ThrowCustomProjectileAbility, BossMatcher.ProjectileParams, BossMatcher.ActiveAbility)
                .Added());

        protected override bool Filter(BossEntity entity) => entity.isActiveAbility;

        protected override void Execute(List<BossEntity> abilities)
        {
            foreach (var ability in abilities)
            foreach (var boss in _bosses)
            {
                ThrowCustomProjectiles throwProjectiles = boss.GameMonster.GetBehaviour<ThrowCustomProjectiles>();

                if (throwProjectiles == null) continue;

                // With no cast point, the params are applied and the projectile is launched in
                // this same pass, instead of going through Act.
                if (ability.isWithoutCastPoint)
                {
                    throwProjectiles.ApplyParams(ability.ProjectileParams);
                    throwProjectiles.LaunchProjectile();
                }
                else
                {
                    throwProjectiles.Act(ability.ProjectileParams);
                }

                // This runs inside the boss loop, so the cooldown is set once for each boss that
                // has the behaviour. A boss without the behaviour leaves it untouched because of
                // the continue above.
                if (ability.hasCooldownDuration)
                    ability.PutOnCooldown(ability.CooldownDuration);
            }
        }
    }
}
