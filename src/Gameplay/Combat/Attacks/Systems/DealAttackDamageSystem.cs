/*
 * Turns simple attacks that are ready to deal damage into damage effect entities on their target.
 * Each damage effect is linked back to the attack's id and copies its strong flag. A strong attack
 * that carries a vibrance spell also spawns a vibrance effect from the spell's effect type id.
 * That effect is linked to the attack's spell, placed at the attack's position and tagged with the
 * accompanying enchant id.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Entitas;
using JetBrains.Annotations;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class DealAttackDamageSystem : ReactiveSystem<AttackEntity> {
    public DealAttackDamageSystem(AttackContext attackContext) : base(attackContext) { }

    protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
      context.CreateCollector(AttackMatcher.ReadyToDealDamage.Added());

    protected override bool Filter(AttackEntity attack) =>
      attack.isReadyToDealDamage && 
      attack.hasTarget &&
      attack.isSimpleAttack;

    protected override void Execute(List<AttackEntity> attacks) {
      foreach (AttackEntity attack in attacks) {
        // The damage effect is always created, while the vibrance effect depends on the checks
        // below.
        CreateDamageEffect(attack);
        CreateVibranceIfNeeded(attack);
      }
    }

    private void CreateVibranceIfNeeded(AttackEntity attack) {
      if (!attack.isStrongAttack)
        return;

      if (!attack.hasVibranceSpell)
        return;

      EffectDescription description = EffectDescription.FromId(attack.VibranceSpell.VibranceEffectTypeId);
      CreateEffectEntity
        .AsEffect(description, attack.Producer, attack.Target)
        .AddSpellLink(attack.SpellLink)
        .AddWorldPosition(attack.WorldPosition)
        .AddAccompanyingEnchantId(attack.VibranceSpell.EnchantTypeId)
        .With(x => x.isVibranceEffect = true);
    }

    private void CreateDamageEffect(AttackEntity attack) {
      CreateEffectEntity
        .AsDamageEffect(attack, attack.Target).With(x => x.AddAttackLink(attack.Id))
        .With(x => x.isStrongAttack = attack.isStrongAttack);
    }
  }
}
