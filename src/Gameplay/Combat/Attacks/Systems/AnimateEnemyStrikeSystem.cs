/*
 * Plays strike visuals for enemy attacks at the moment they become ready to deal damage. The
 * reactive system collects attacks that gain ReadyToDealDamage and keeps only non-player attacks
 * that have a strike sprite path. It asks a StrikeConductor to animate those sprites at the
 * attack's world position, and physical attacks also get the default hit impact.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Fx;
using Entitas;
using Gameplay.Fx;
using Infrastructure.Injection;
using JetBrains.Annotations;
using Mechanics;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class AnimateEnemyStrikeSystem : ReactiveSystem<AttackEntity> {
    private const string DefaultHitPath = "Visuals/Fx/Blood/defaultHitImpact";
    private const int Order = 10;
    private readonly StrikeConductor _strikeConductor;

    /// <summary>
    /// One conductor, built from the lazily resolved fx service, is created with the system and
    /// reused for every strike.
    /// </summary>
    public AnimateEnemyStrikeSystem(AttackContext attacks, LazyResolve<IFxService> fxService) : base(attacks) => 
      _strikeConductor = new StrikeConductor(fxService);

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) => 
      context.CreateCollector(AttackMatcher.ReadyToDealDamage.Added());

    protected override bool Filter(AttackEntity entity) => 
      !entity.isPlayerAttack && entity.hasStrikeSpritesPath;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        // The attack's own sprites play first, so the impact for a physical hit comes second.
        _strikeConductor.AnimateStrike(attack.strikeSpritesPath.Value, attack.WorldPosition, Order);

        // Only physical hits play the impact. Other elements show only their strike sprites.
        if (attack.Element == Element.Physical) {
          _strikeConductor.AnimateStrike(DefaultHitPath, attack.WorldPosition, Order);
        }
      }
    }
  }
}
