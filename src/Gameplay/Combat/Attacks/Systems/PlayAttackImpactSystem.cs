/*
 * Reacts when ReadyToDealDamage is added to an attack. For player attacks that carry an
 * ImpactPrefab, it spawns an instance from the Impacts pool at the attack's world position. It
 * then hands the same prefab to SetOriginPrefab on that instance.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using Entitas;
using Infrastructure.Injection;

namespace Gameplay.Combat.Attacks.Systems
{
  public class PlayAttackImpactSystem : ReactiveSystem<AttackEntity>
  {
    private readonly LazyResolve<IMoveSetPools> _pools;

    public PlayAttackImpactSystem(AttackContext attacks, LazyResolve<IMoveSetPools> pools) : base(attacks)
    {
      _pools = pools;
    }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.ReadyToDealDamage.Added());

    /// <summary>
    /// The check runs again here because the flags may have changed between collection and
    /// execution. Enemy attacks and attacks without an impact prefab are skipped.
    /// </summary>
    protected override bool Filter(AttackEntity entity) =>
      entity.isPlayerAttack && entity.isReadyToDealDamage && entity.hasImpactPrefab;

    protected override void Execute(List<AttackEntity> attacks)
    {
      foreach (AttackEntity attack in attacks)
        _pools.Value
          .Impacts
          .Spawn(attack.ImpactPrefab, attack.WorldPosition)
          .SetOriginPrefab(attack.ImpactPrefab);
    }
  }
}
