/*
 * Registers a set of parry-reaction effect imprints in an effect repository passed in by the
 * caller. Each imprint is of kind ParryObserver and pairs a PrerequisitesSatisfied predicate,
 * which checks the parry entity for isParry and for a producer (and usually a target), with an
 * Affect lambda. Affect either spawns a new effect entity through CreateEffectEntity or records a
 * heal through CreateAffectionEntity. It then returns this imprint's own EffectId, marked as
 * processed, in a list. The class keeps no state, so everything hangs on the repository argument.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Repositories.Effects;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Mechanics;

namespace StaticData.Repositories.Effects
{
  public static class ParryBased
  {
    /// <summary>
    /// Each call adds nine imprints to the given repository, in the order written. What a second
    /// call with the same ids does is up to AddImprint.
    /// </summary>
    public static void AddTo(EffectRepository repo)
    {
      // Template for the five elemental amplify imprints that follow; they differ only in the
      // observed and spawned ids. The predicate demands hasTarget as well as hasProducer because
      // Affect passes both Producer and Target of the parry entity on to the spawned effect.
      repo.AddImprint(EffectTypeId.BleedAmplifyOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 3f,
        ValueAmplification = 3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // The description built from the BleedAmplify id gets Value and ValueAmplification
          // overwritten with this imprint's 3 and 3. Each is passed separately through
          // ScaledBySpellPower(self), so the spawned effect follows the observer's spell power
          // rather than the description's defaults.
          CreateEffectEntity
            .AsEffect(
              EffectDescription.FromId(EffectTypeId.BleedAmplify)
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.ValueAmplification = self.ValueAmplification.ScaledBySpellPower(self)),
              initiator.Producer,
              initiator.Target,
              true);
          // The list holds only this observer's id marked processed, not the id of the effect it
          // just spawned.
          return self.EffectId.AsProcessed().AsList();
        }
      });
      // Same shape as the bleed imprint, spawning RadianceAmplify instead.
      repo.AddImprint(EffectTypeId.RadianceAmplifyOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 3f,
        ValueAmplification = 3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          CreateEffectEntity
            .AsEffect(
              EffectDescription.FromId(EffectTypeId.RadianceAmplify)
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.ValueAmplification = self.ValueAmplification.ScaledBySpellPower(self)),
              initiator.Producer,
              initiator.Target,
              true);
          return self.EffectId.AsProcessed().AsList();
        }
      });
      // Same shape again, spawning BurnAmplify.
      repo.AddImprint(EffectTypeId.BurnAmplifyOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 3f,
        ValueAmplification = 3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          CreateEffectEntity
            .AsEffect(
              EffectDescription.FromId(EffectTypeId.BurnAmplify)
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.ValueAmplification = self.ValueAmplification.ScaledBySpellPower(self)),
              initiator.Producer,
              initiator.Target,
              true);
          return self.EffectId.AsProcessed().AsList();
        }
      });
      // Same shape, spawning FrostAmplify.
      repo.AddImprint(EffectTypeId.FrostAmplifyOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 3f,
        ValueAmplification = 3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          CreateEffectEntity
            .AsEffect(
              EffectDescription.FromId(EffectTypeId.FrostAmplify)
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.ValueAmplification = self.ValueAmplification.ScaledBySpellPower(self)),
              initiator.Producer,
              initiator.Target,
              true);
          return self.EffectId.AsProcessed().AsList();
        }
      });
      // Same shape, spawning PoisonAmplify, the last of the five amplify imprints.
      repo.AddImprint(EffectTypeId.PoisonAmplifyOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 3f,
        ValueAmplification = 3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          CreateEffectEntity
            .AsEffect(
              EffectDescription.FromId(EffectTypeId.PoisonAmplify)
                .With(x => x.Effect.Value = self.EffectValue.ScaledBySpellPower(self))
                .With(x => x.Effect.ValueAmplification = self.ValueAmplification.ScaledBySpellPower(self)),
              initiator.Producer,
              initiator.Target,
              true);
          return self.EffectId.AsProcessed().AsList();
        }
      });

      // The predicate skips hasTarget because the heal is aimed back at the parry's Producer,
      // which is both producer and target of the affection below.
      repo.AddImprint(EffectTypeId.HealOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // No new effect entity is spawned here. Instead, an affection entity tied to self
          // records a heal of 3 passed through ScaledBySpellPower.
          CreateAffectionEntity
            .AsAffectionOf(self)
            .AddProducer(initiator.Producer)
            .AddTarget(initiator.Producer)
            .AddHealed(self.EffectValue.ScaledBySpellPower(self));

          return self.EffectId.AsProcessed().AsList();
        }
      });
      // Built the same way as HealOnParry; only EffectValue differs. The 0.02 reaches AddHealed
      // after ScaledBySpellPower with no conversion in this code.
      repo.AddImprint(EffectTypeId.PercentageHealOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = .02f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          CreateAffectionEntity
            .AsAffectionOf(self)
            .AddProducer(initiator.Producer)
            .AddTarget(initiator.Producer)
            .AddHealed(self.EffectValue.ScaledBySpellPower(self));

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // EffectValue is negative. Unlike the other spawning imprints, it is copied into the
      // AllSpellCooldownChange description without ScaledBySpellPower, so the -0.3 does not change
      // with spell power.
      repo.AddImprint(EffectTypeId.AllSpellCooldownChangeOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = -.3f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Producer and Target of the parry entity become producer and target of the spawned
          // cooldown effect, which is why the predicate checks both.
          CreateEffectEntity
            .AsEffect(
              EffectDescription
                .FromId(EffectTypeId.AllSpellCooldownChange)
                .With(x => x.Effect.Value = self.EffectValue),
              initiator.Producer,
              initiator.Target,
              true);

          return self.EffectId.AsProcessed().AsList();
        }
      });

      // Stamina comes from the Simple.StaminaChange description, with its value replaced by this
      // imprint's EffectValue of 5 and no spell-power scaling.
      repo.AddImprint(EffectTypeId.StaminaOnParry, new EffectImprint(EffectKind.ParryObserver)
      {
        Category = EffectCategory.Positive,
        Targeting = EffectTargeting.Producer,
        Element = Mechanics.Element.Meta,
        EffectValue = 5f,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) =>
          initiator.isParry && initiator.hasProducer && initiator.hasTarget,
        Affect = (initiator, affections, target, initiatorAffections) =>
        {
          // This Affect lambda names its first parameter initiator, the position the other lambdas
          // call self. So Producer, Target and EffectValue here are read from that first argument,
          // while the predicate above checks isParry, hasProducer and hasTarget on its third
          // argument.
          CreateEffectEntity
            .AsInitiatorEffect(Simple.StaminaChange(), initiator.Producer, initiator.Target)
            .ReplaceEffectValue(initiator.EffectValue);

          // EffectId is likewise read from the first argument, so the returned id belongs to that
          // entity.
          return initiator.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
