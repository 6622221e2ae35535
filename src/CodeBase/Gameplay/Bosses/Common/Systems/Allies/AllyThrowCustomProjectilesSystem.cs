/*
 * Reacts when an ally throw ability gains its listed components, and makes each ally at its
 * position throw through its ThrowCustomProjectiles behaviour. It then puts the ability on
 * cooldown when it has a CooldownDuration. Unlike the other ally systems, it neither requires nor
 * clears Ready; Filter only rechecks that the ability is still active.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common;
using Common.Timers.Cooldowns;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems.Allies
{
  /// <summary>
  /// Ally form of ThrowCustomProjectilesSystem: the ally at the ability's AllyPosition throws its
  /// custom projectiles, then the cooldown starts.
  /// </summary>
  public class AllyThrowCustomProjectilesSystem : ReactiveSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _allies;

    public AllyThrowCustomProjectilesSystem(GameContext game, BossContext boss) : base(boss) =>
      _allies = game.GetGroup(GameMatcher.AllOf(GameMatcher.AllyPosition, GameMatcher.GameMonster, GameMatcher.Affectable));

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher
        .AllOf(BossMatcher.AllyThrowCustomProjectileAbility, BossMatcher.ProjectileParams, BossMatcher.ActiveAbility,
          BossMatcher.AllyPosition)
        .Added());

    protected override bool Filter(BossEntity entity) => entity.isActiveAbility;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      foreach (GameEntity ally in _allies)
      {
        if (ally.AllyPosition != ability.AllyPosition)
          continue;

        ThrowCustomProjectiles throwProjectiles = ally.GameMonster.GetBehaviour<ThrowCustomProjectiles>();
        if (throwProjectiles == null) continue;

        // Without a cast point, the params are applied and the projectile is launched at once.
        // Otherwise Act receives the params and the launch is left to the behaviour.
        if (ability.isWithoutCastPoint)
        {
          throwProjectiles.ApplyParams(ability.ProjectileParams);
          throwProjectiles.LaunchProjectile();
        }
        else
        {
          throwProjectiles.Act(ability.ProjectileParams);
        }

        // Only abilities that carry a CooldownDuration are put on cooldown, and allies skipped
        // above for lacking the behaviour start none.
        if (ability.hasCooldownDuration)
          ability.PutOnCooldown(ability.CooldownDuration);
      }
    }
  }
}
