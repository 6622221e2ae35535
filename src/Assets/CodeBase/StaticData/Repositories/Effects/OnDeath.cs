/*
 * Registers two imprints that put a CorpseExplosion status on organic, non-player targets. They
 * differ in the fx prefab, in whether the producer may mark itself, and in whether the refresh
 * path hides the icon. If the target already carries the status, it is refreshed instead of
 * stacked. Its OnTargetDied effects are replaced with the applier's, and its time left and
 * duration are reset to the applier's Duration of 5.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  public static class OnDeath
  {
    public static void AddTo(EffectRepository repo)
    {
      repo.AddImprint(EffectTypeId.LeechPrinceCorpseExplosionApplier, new EffectImprint(EffectKind.OnDeathExplosion)
      {
        Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Blood,
        Duration = 5,
        PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
        Affect = (self, _, _, _) =>
        {
          // Skips non-organic targets, the player and the producer itself, so the producer never
          // marks itself. The effect still returns as processed.
          if (!self.Target.Substance.Is(Substance.Organic) || self.Target == self.Producer ||
              self.Target == Player.Get)
            return self.EffectId.AsProcessed().AsList();
            
          // A null result means no CorpseExplosion status is present, so a new one is built.
          // Otherwise the existing status is updated in place.
          EffectEntity existed = self.Target.Status(EffectTypeId.CorpseExplosion, false);
          if (existed == null)
          {
            // The OnTargetDied effects are copied from this applier, so what happens on the
            // target's death follows the applier's configuration. The icon is hidden on both
            // paths.
            StatusBuilder.ApplyStatus(EffectTypeId.CorpseExplosion, self.Target, self)
              .ReplaceOnTargetDiedEffects(self.OnTargetDiedEffects)
              .ReplaceFxPrefabPath("Visuals/Fx/BleedDot/CorpseExplosion_LeechPrince")
              .AddTimeLeft(self.Duration)
              .AddDuration(self.Duration)
              .With(x => x.isIconHidden = true);
          }
          else
            existed
              .ReplaceOnTargetDiedEffects(self.OnTargetDiedEffects)
              .ReplaceTimeLeft(self.Duration)
              .ReplaceDuration(self.Duration)
              .With(x => x.isIconHidden = true);
          return self.EffectId.AsProcessed().AsList();
        }
      });
      
      repo.AddImprint(EffectTypeId.CorpseExplosionStatusApplier, new EffectImprint(EffectKind.OnDeathExplosion)
      {
        Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Negative,
        Targeting = EffectTargeting.SetsExternally,
        Element = Element.Blood,
        Duration = 5,
        PrerequisitesSatisfied = (self, _, _, _) => self.isInitiator,
        Affect = (self, _, _, _) =>
        {
          // Unlike the LeechPrinceCorpseExplosionApplier imprint, this one has no producer check,
          // so a producer can apply the status to itself.
          if (!self.Target.Substance.Is(Substance.Organic) || self.Target == Player.Get)
            return self.EffectId.AsProcessed().AsList();
            
          EffectEntity existed = self.Target.Status(EffectTypeId.CorpseExplosion, false);
          // On the refresh path, isIconHidden is not set here, so the existing status keeps
          // whatever icon flag it already had.
          if (existed == null)
          {
            StatusBuilder.ApplyStatus(EffectTypeId.CorpseExplosion, self.Target, self)
              .ReplaceOnTargetDiedEffects(self.OnTargetDiedEffects)
              .ReplaceFxPrefabPath("Visuals/Fx/BleedDot/CorpseExplosionCycled")
              .AddTimeLeft(self.Duration)
              .AddDuration(self.Duration)
              .With(x => x.isIconHidden = true);
          }
          else
            existed
              .ReplaceOnTargetDiedEffects(self.OnTargetDiedEffects)
              .ReplaceTimeLeft(self.Duration)
              .ReplaceDuration(self.Duration);

          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
