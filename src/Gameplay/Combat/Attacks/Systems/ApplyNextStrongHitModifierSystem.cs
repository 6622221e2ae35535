using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.StaticData.Repositories;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  /// <summary>
  /// The player's next strong hit consumes the next-hit modifiers pending on the player: each one
  /// becomes an effect of its type linked to that attack (AttackDamageChange multiplies its damage).
  /// </summary>
  [UsedImplicitly]
  public class ApplyNextStrongHitModifierSystem : ReactiveSystem<AttackEntity> {
    private readonly AffectionContext _affections;

    public ApplyNextStrongHitModifierSystem(AttackContext attacks, AffectionContext affections) : base(attacks) =>
      _affections = affections;

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.PlayerAttack.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isPlayerAttack &&
      attack.isSimpleAttack &&
      attack.isStrongAttack;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        foreach (AffectionEntity modifier in _affections.GetEntitiesWithTarget(attack.Producer).ToList()) {
          if (!modifier.hasNextHitModifier)
            continue;

          CreateEffectEntity
            .AsEffect(Repo.Effects.ImprintFor(modifier.NextHitModifier), attack.Producer, modifier.Target)
            .ReplaceEffectValue(modifier.EffectValue)
            .AddAttackLink(attack.Id);

          modifier.SafeDestroy();
        }
      }
    }
  }
}
