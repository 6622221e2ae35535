/*
 * Registers three riposte-observer effect imprints in an effect repository. Each one passes its
 * prerequisite only when the initiator effect has an origin and that origin is
 * DamageOrigin.Riposte. When it fires, its Affect lambda spawns a follow-up effect (a flat heal, a
 * heal proportional to riposte damage, or a spell cooldown change) and returns its own id, marked
 * through AsProcessed, as a one-element list. All three use Producer targeting and the Meta
 * element.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;

namespace CodeBase.StaticData.Repositories.Effects
{
  public class RiposteBased
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EffectTypeId.HealOnRiposte, new EffectImprint(EffectKind.RiposteObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        EffectValue = 100f,
        PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => initiator.hasOrigin && initiator.Origin == DamageOrigin.Riposte,
        Affect = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) =>
        {
          // The heal amount is this imprint's EffectValue of 100 passed through
          // ScaledBySpellPower, and the producer and target come from this observer.
          Simple.Heal().AsInitiatorEffect(self.Producer, self.Target).ReplaceEffectValue(self.EffectValue.ScaledBySpellPower(self));
          return self.EffectId.AsProcessed().AsList();
        }
      });

      repo.AddImprint(EffectTypeId.HealByRiposteDamage, new EffectImprint(EffectKind.RiposteObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        EffectValue = .2f,
        PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => initiator.hasOrigin && initiator.Origin == DamageOrigin.Riposte,
        Affect = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) =>
        {
          // The lambda captures repo, so the Heal imprint is looked up when the riposte fires. The
          // amount is EffectValue 0.2 after ScaledBySpellPower, times initiator.Damage; if scaling
          // left 0.2 unchanged, 50 riposte damage would heal 10.
          repo.ImprintFor(EffectTypeId.Heal).AsInitiatorEffect(self.Producer, self.Target).ReplaceEffectValue(self.EffectValue.ScaledBySpellPower(self) * initiator.Damage);
          return self.EffectId.AsProcessed().AsList();
        }
      });

      repo.AddImprint(EffectTypeId.AllSpellCooldownChangeOnRiposte, new EffectImprint(EffectKind.RiposteObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Element.Meta,
        EffectValue = -.3f,
        PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => initiator.hasOrigin && initiator.Origin == DamageOrigin.Riposte,
        Affect = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) =>
        {
          // The cooldown change of -0.3 goes to the initiator's producer and target, not this
          // observer's. The sign picks the category, so -0.3 gives Positive and any value above
          // zero gives Negative.
          EffectDescription.FromId(EffectTypeId.AllSpellCooldownChange).With(x => x.Effect.Value = self.EffectValue).
            AsEffect(initiator.Producer, initiator.Target, true)
              .ReplaceCategory(self.EffectValue > 0 ? EffectCategory.Negative : EffectCategory.Positive);
          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
