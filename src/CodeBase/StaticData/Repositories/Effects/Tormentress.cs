/*
 * Registers a boss effect chain in the repository: an empty Negative buildup status, a gainer that
 * feeds it and lists CannonballRepelEffect as its effect, a marker status, and the effect that
 * grants that status. Both special boss imprints act only when self is the initiator, and their
 * targeting is set externally. The effect applies the marker status as permanent, at most once per
 * target.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace CodeBase.StaticData.Repositories.Effects
{
  public class Tormentress
  {
    public static void AddTo(EffectRepository repo)
    {
      // This is the empty buildup that the gainer below fills, recategorised as Negative with the
      // Meta element.
      repo.AddImprint(EffectTypeId.CannonballRepelBuildup, StatusBuilder.EmptyBuildupStatus()
        .With(x => x.Category = EffectCategory.Negative)
        .With(x => x.Element = Element.Meta));

      // The gainer for that buildup has its EffectValue overridden to 2, and its effect list names
      // CannonballRepelEffect.
      repo.AddImprint(EffectTypeId.CannonballRepelBuildupGainer, StatusBuilder.StatusBuildupGainer(EffectTypeId.CannonballRepelBuildup,
        EffectParams.FromIdAsList(EffectTypeId.CannonballRepelEffect), 100, 3, -1, 1, 0)
        .With(x => x.Category = EffectCategory.Negative)
        .With(x => x.Element = Element.Meta)
        .With(x => x.EffectValue = 2));

      repo.AddImprint(EffectTypeId.CannonballRepelStatus, new EffectImprint(EffectKind.SpecialBossEffect)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Meta,
        PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => self.isInitiator,
        Affect = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) =>
        {
          // This status has no action of its own and matters only by being present on a target.
          return self.EffectId.AsProcessed().AsList();
        }
      });
      repo.AddImprint(EffectTypeId.CannonballRepelEffect, new EffectImprint(EffectKind.SpecialBossEffect)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Meta,
        PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => self.isInitiator,
        Affect = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) =>
        {
          // The guard keeps the status from being applied again to a target that already has it.
          if (!self.Target.HasStatus(EffectTypeId.CannonballRepelStatus))
          {
            StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.CannonballRepelStatus), self.Producer, self.Target).With(x => x.isPermanent = true);
          }
          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
