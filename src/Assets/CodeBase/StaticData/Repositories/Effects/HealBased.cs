/*
 * Registers two negative Meta-element effect imprints with the repository. DamageAfterHeal turns
 * each heal recorded on the initiator's target affections into damage, and BlockHealReapply renews
 * the BlockHeal status. AddTo must run on the repository before either imprint can be looked up by
 * its EffectTypeId.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Affection = Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.OnBlockingBarriers;
using Gameplay.EffectProcessing.Selfies;
using Mechanics;
using StaticData.Repositories.Effects;
using StaticData.Repositories.Effects.EffectBuilding;
using System.Linq;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  public static class HealBased
  {
    public static void AddTo(EffectRepository repo)
    {
      // The prerequisite passes only when at least one of the initiator's target affections
      // carries a Healed value, so Affect never runs with nothing to convert.
      repo.AddImprint(EffectTypeId.DamageAfterHeal, new EffectImprint()
      {
        Category = EffectCategory.Negative,
        Kind = EffectKind.Damage,
        Targeting = EffectTargeting.InitiatorProducer,
        Element = Element.Meta,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => initiatorAffections.OnTarget.Any(t => t.hasHealed),
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Each healed affection yields one new damage affection on the same target at twice the
          // healed amount. For example, a heal of 15 becomes 30 damage, credited to this effect's
          // producer.
          foreach (AffectionEntity affection in initiatorAffections.OnTarget.Where(t => t.hasHealed))
          {
            AffectionEntity affectionEntity = Affection.CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(affection.Target)
              .AddDamageDealt(affection.Healed * 2f)
              .AddOrigin(DamageOrigin.Effect)
              .AddKind(EffectKind.Damage);
            // These flags are set after the builder chain. HealOnBlock's filter in Heals excludes
            // affections marked isSpawningNewSupressed.
            affectionEntity.isEffectDamage = true;
            affectionEntity.isSpawningNewSupressed = true;
          }
          // The effect reports only its own id as processed, whether one or many damage affections
          // were created.
          return self.EffectId.AsProcessed().AsList();
        }
      });


      // Reapplies the BlockHeal status for 10 seconds at value 1, a full block; a reapply renews
      // its full duration.
      repo.AddImprint(EffectTypeId.BlockHealReapply, StatusBuilder.StatusReapply(
        kind:                     EffectKind.BlockHeal,
        statusId:                 EffectTypeId.BlockHeal,
        duration:                 10,
        effectValue:              1,
        period:                   0
      ).With(x => x.Category = EffectCategory.Negative)
       .With(x => x.Element   = Element.Meta));
    }
  }
}
