/*
 * Registers lightning-themed effect imprints into an EffectRepository. Each imprint pairs fixed
 * settings with a PrerequisitesSatisfied check that passes only when the effect entity is the
 * initiator, and an Affect lambda that turns the effect entity into a damage affection, plays a
 * sound and returns the effect's id marked processed. Most variants look for a RadianceDot status
 * on the target, derive damage from its value and flag it unapplied. Some also schedule a delayed
 * follow-up strike with Delay.For, and LightningStorm only schedules strikes. Follow-up imprints
 * are looked up in the repository when the delay fires, so they must be registered by then.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.StaticData.Repositories.Effects;
using Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using JetBrains.Annotations;
using Mechanics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  /// <summary>
  /// Holds only the registration method; the imprints live in the repository passed to it.
  /// </summary>
  public static class Lightnings
  {
    /// <summary>
    /// Marks the method as used even though no direct caller is visible, so code analysis won't
    /// report it as unused.
    /// </summary>
    [UsedImplicitly]
    public static void AddTo(EffectRepository repo)
    {
      // Basic strike: a RadianceDot on the target replaces the normal damage instead of adding to
      // it.
      repo.AddImprint(EffectTypeId.Lightning,
        new EffectImprint(EffectKind.Lightning)
        {
          #region Temporary

          Category = EffectCategory.Negative,
          Aoe = 100f,
          FxPrefabPath = "Visuals/Fx/Lightning/initialZap",
          Element = Element.Radiance,

          #endregion

          EffectValue = 30f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // An EffectValue of 1 or less falls back to a base of 50 before spell-power scaling.
            // With this imprint's 30, the damage is 30 scaled; a value of 1 would give 50 scaled.
            var damage = self.EffectValue <= 1
              ? 50f.ScaledBySpellPower(self)
              : self.EffectValue.ScaledBySpellPower(self);

            // Status yields the target's RadianceDot status entity, or null when the target has
            // none.
            var radianceDotEffectImprint = self.Target.Status(EffectKind.RadianceDot);
            if (radianceDotEffectImprint != null)
            {
              // The dot value replaces the base damage. A dot value of 4 gives 40 scaled, whatever
              // the base was. Setting isUnapplied consumes the dot, so a second strike won't find
              // it.
              damage = (10 * radianceDotEffectImprint.EffectValue).ScaledBySpellPower(self);
              radianceDotEffectImprint.isUnapplied = true;
            }

            // The damage affection is made from the effect entity. Element is replaced rather
            // than added because the affection already carries the effect's.
            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddFxPrefabPath("Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy")
              .AddWorldPosition(self.Target.Appearance.Bottom)
              .AddDamageDealt(damage)
              .ReplaceElement(Element.Radiance)
              .With(x => x.isElectric = true)
              .isEffectDamage = true;

            // The sound and camera shake fire on every strike, with or without a dot.
            Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
            Assets.Entitas.CreateEntity.AsCameraShake();

            // The single processed id is the result the effect pipeline gets back from this
            // Affect.
            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Also spawned by LightningStrikesTwice1 and 2 as their delayed second strike.
      repo.AddImprint(EffectTypeId.Lightning1,
        new EffectImprint(EffectKind.Lightning)
        {
          #region Temporary

          Category = EffectCategory.Negative,
          Aoe = 10f,
          FxPrefabPath = "Visuals/Fx/Lightning/initialZap",
          Element = Element.Radiance,

          #endregion

          EffectValue = 80f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Unlike the basic strike, there is no fallback for small values, so EffectValue goes
            // straight into scaling.
            var damage = self.EffectValue.ScaledBySpellPower(self);
            var secondDamage = damage;

            var radianceDotEffectImprint = self.Target.Status(EffectKind.RadianceDot);
            if (radianceDotEffectImprint != null)
            {
              // The dot bonus is added on top of the already scaled damage. With a dot value of 4,
              // the result is (5*4) scaled plus the scaled base of 80.
              secondDamage = (5 * radianceDotEffectImprint.EffectValue).ScaledBySpellPower(self) + damage;
              radianceDotEffectImprint.isUnapplied = true;
            }

            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddFxPrefabPath("Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy")
              .AddWorldPosition(self.Target.Appearance.Bottom)
              .AddDamageDealt(secondDamage)
              .ReplaceElement(Element.Radiance)
              .With(x => x.isElectric = true)
              .isEffectDamage = true;

            Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
            Assets.Entitas.CreateEntity.AsCameraShake();

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Adds a 7x dot bonus and, only when a dot was present, schedules a Lightning1 echo.
      repo.AddImprint(EffectTypeId.LightningStrikesTwice1,
        new EffectImprint(EffectKind.Lightning)
        {
          #region Temporary

          Category = EffectCategory.Negative,
          Aoe = 10f,
          FxPrefabPath = "Visuals/Fx/Lightning/initialZap",
          EffectValue = 100,
          Element = Element.Radiance,

          #endregion

          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            var baseDamage = self.EffectValue.ScaledBySpellPower(self);
            var secondDamage = baseDamage;

            var radianceDotEffectImprint = self.Target.Status(EffectKind.RadianceDot);
            if (radianceDotEffectImprint != null)
            {
              secondDamage = (7 * radianceDotEffectImprint.EffectValue).ScaledBySpellPower(self) + baseDamage;

              // The position and producer are copied into locals, so the delayed lambda uses
              // values read now rather than reading self when it fires.
              var worldPos = (Vector2)self.WorldPosition;
              var targetPos = self.Producer;
              // After 0.6 seconds, a Lightning1 effect is created at the captured position with
              // half of baseDamage. This is the scaled EffectValue without the dot bonus: a
              // baseDamage of 100 passes 50.
              Delay.For(0.6f,
                () => CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.Lightning1), targetPos, true,
                  worldPos, baseDamage / 2f, 200f));

              // The dot is consumed only after the echo is scheduled; the echo itself never sees
              // it, since it is checked again only when the echo runs.
              radianceDotEffectImprint.isUnapplied = true;
            }

            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddFxPrefabPath("Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy")
              .AddWorldPosition(self.Target.Appearance.Bottom)
              .AddDamageDealt(secondDamage)
              .ReplaceElement(Element.Radiance)
              .With(x => x.isElectric = true)
              .isEffectDamage = true;

            Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
            Assets.Entitas.CreateEntity.AsCameraShake();

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Same flow as LightningStrikesTwice1, with a base of 130 and a 9x dot multiplier.
      repo.AddImprint(EffectTypeId.LightningStrikesTwice2,
        new EffectImprint(EffectKind.Lightning)
        {
          #region Temporary

          Category = EffectCategory.Negative,
          Aoe = 10f,
          FxPrefabPath = "Visuals/Fx/Lightning/initialZap",
          EffectValue = 130,
          Element = Element.Radiance,

          #endregion

          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            var baseDamage = self.EffectValue.ScaledBySpellPower(self);
            var secondDamage = baseDamage;

            var radianceDotEffectImprint = self.Target.Status(EffectKind.RadianceDot);
            if (radianceDotEffectImprint != null)
            {
              // With a dot value of 4, the result is (9*4) scaled plus the scaled base.
              secondDamage = (9 * radianceDotEffectImprint.EffectValue).ScaledBySpellPower(self) + baseDamage;

              var worldPos = (Vector2)self.WorldPosition;
              var targetPos = self.Producer;

              // The echo still uses the Lightning1 imprint and half of the base damage, not of
              // secondDamage.
              Delay.For(0.6f,
                () => CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.Lightning1), targetPos, true,
                  worldPos, baseDamage / 2f, 200f));

              radianceDotEffectImprint.isUnapplied = true;
            }

            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddFxPrefabPath("Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy")
              .AddWorldPosition(self.Target.Appearance.Bottom)
              .AddDamageDealt(secondDamage)
              .ReplaceElement(Element.Radiance)
              .With(x => x.isElectric = true)
              .isEffectDamage = true;

            Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
            Assets.Entitas.CreateEntity.AsCameraShake();

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Never checks or unapplies RadianceDot, so it deals its scaled EffectValue whether or not a
      // dot is present. LightningStrikesTwice uses it as its echo.
      repo.AddImprint(EffectTypeId.NonConsumingLightning,
        new EffectImprint(EffectKind.AoeLightning)
        {
          Category = EffectCategory.Negative,
          Element = Element.Radiance,
          Aoe = 300,
          EffectValue = 30,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The only damage source is EffectValue after spell-power scaling.
            self.AsAffectionOf()
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddFxPrefabPath("Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy")
              .AddWorldPosition(self.Target.Appearance.Bottom)
              .AddDamageDealt(self.EffectValue.ScaledBySpellPower(self))
              .ReplaceElement(Element.Radiance)
              .With(x => x.isElectric = true)
              .isEffectDamage = true;

            Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
            Assets.Entitas.CreateEntity.AsCameraShake();

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // EffectValue is 1, so the 50 fallback below always applies unless a caller supplies a
      // larger value.
      repo.AddImprint(EffectTypeId.LightningStrikesTwice,
        new EffectImprint(EffectKind.Lightning)
          {
            #region Temporary

            Category = EffectCategory.Negative,
            Aoe = 100f,
            FxPrefabPath = "Visuals/Fx/Lightning/initialZap",
            EffectValue = 1,
            Element = Element.Radiance,

            #endregion

            PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
              var damage = self.EffectValue <= 1
                ? 50f.ScaledBySpellPower(self)
                : self.EffectValue.ScaledBySpellPower(self);


              var radianceDotEffectImprint = self.Target.Status(EffectKind.RadianceDot);
              if (radianceDotEffectImprint != null)
              {
                // This dot-derived damage skips ScaledBySpellPower, unlike the other variants. A
                // dot value of 4 gives 60.
                damage = (15 * radianceDotEffectImprint.EffectValue);

                var worldPos = (Vector2)self.WorldPosition;
                var targetPos = self.Producer;
                // The echo is a NonConsumingLightning carrying half of the dot-derived damage, 30
                // in the example above. It cannot consume another dot.
                Delay.For(0.6f,
                  () => CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.NonConsumingLightning), targetPos, true,
                    worldPos, damage / 2, 0));

                radianceDotEffectImprint.isUnapplied = true;
              }

              self.AsAffectionOf()
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddFxPrefabPath("Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy")
                .AddWorldPosition(self.Target.Appearance.Bottom)
                .AddDamageDealt(damage)
                .ReplaceElement(Element.Radiance)
                .With(x => x.isElectric = true)
                .isEffectDamage = true;

              Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
              Assets.Entitas.CreateEntity.AsCameraShake();

              return self.EffectId.AsProcessed().AsList();
            }
          }
      );

      // Used by LightningStorm for each of its strikes. Its FX path sits on the imprint, because
      // the affection below adds none.
      repo.AddImprint(EffectTypeId.FloorSeekingLightning,
        new EffectImprint(EffectKind.Lightning)
          {
            #region Temporary

            Category = EffectCategory.Negative,
            Aoe = 100f,
            FxPrefabPath = "Visuals/Fx/Lightning/Lightning_Energy/FX_Lightning_Energy",
            EffectValue = 30,
            Element = Element.Radiance,

            #endregion

            PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
            Affect = (self, affections, initiator, initiatorAffections) =>
            {
              // Same 50 fallback for values of 1 or less as the basic strike.
              var damage = self.EffectValue <= 1
                ? 50f.ScaledBySpellPower(self)
                : self.EffectValue.ScaledBySpellPower(self);

              var radianceDotEffectImprint = self.Target.Status(EffectKind.RadianceDot);
              if (radianceDotEffectImprint != null)
              {
                // The dot multiplies damage by 10 without scaling. The dot is not flagged
                // unapplied here, so it stays on the target for later strikes.
                damage = 10 * radianceDotEffectImprint.EffectValue;
              }


              // The hit position is snapped to the floor nearest the target's bottom, so the bolt
              // lands on the ground.
              self.AsAffectionOf()
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddWorldPosition(self.Target.Appearance.Bottom.NearestFloorPosition())
                .AddDamageDealt(damage)
                .ReplaceElement(Element.Radiance)
                .With(x => x.isElectric = true)
                .isEffectDamage = true;

              Assets.Entitas.CreateEntity.AsCameraShake();
              Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");

              return self.EffectId.AsProcessed().AsList();
            }
          }
      );

      // Deals no damage itself; it spawns timed FloorSeekingLightning strikes near its own
      // position.
      repo.AddImprint(EffectTypeId.LightningStorm,
        new EffectImprint(EffectKind.AoeLightning)
        {
          Category = EffectCategory.Negative,
          Targeting = Mechanics.EffectTargeting.SetsExternally,
          Element = Element.Fire,
          EffectValue = 30,
          FxPrefabPath = "Visuals/Fx/Lightning/initialZap",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The number of strikes scheduled.
            const int erectionDuration = 3;

            var pos = self.WorldPosition;
            var targetPos = self.Producer;
            var additionalDamage = self.EffectValue.ScaledBySpellPower(self);

            for (var i = 0; i < erectionDuration; i++)
            {
              // Strike i starts at i*(2/3) seconds plus up to 0.5 seconds of jitter. The three
              // strikes fall within 0–0.5, about 0.67–1.17 and 1.33–1.83 seconds.
              Delay.For(i * (2f / erectionDuration) + Random.Range(0f, 0.5f),
                () =>
                {
                  // The horizontal offset is rolled inside the lambda, so each strike gets its own
                  // position within 0.7 of the storm, snapped to the floor.
                  var pos2 = pos.AddX(Random.Range(-0.7f, 0.7f)).NearestFloorPosition();
                  // Each strike gets half of the storm's scaled EffectValue, computed once before
                  // the loop.
                  CreateEffectEntity.AsEffect(repo.ImprintFor(EffectTypeId.FloorSeekingLightning), targetPos, true,
                    (Vector2)pos2, additionalDamage / 2f, 0f);
                  Game.Sound.PlayOnce("Common/SoundFx/spells/lightning");
                });
            }


            // Returns processed right away, before any scheduled strike has landed.
            return self.EffectId.AsProcessed().AsList();
          }
        }
      );

      // Damages only when the target is the player; any other target gets no affection.
      repo.AddImprint(EffectTypeId.Shock,
        new EffectImprint(EffectKind.Shock)
        {
          #region Temporary

          Category = EffectCategory.Negative,
          Element = Element.Fire,
          Aoe = 100,
          EffectValue = 1,

          #endregion

          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // A non-player target skips the whole block but still returns processed below.
            if (self.Target == Player.Get)
            {
              // Same 50 fallback; with EffectValue 1 the damage is 50 scaled.
              var damage = self.EffectValue <= 1
                ? 50f.ScaledBySpellPower(self)
                : self.EffectValue.ScaledBySpellPower(self);

              // Unlike the lightning strikes, it sets no world position and keeps the element the
              // affection already carries.
              self.AsAffectionOf()
                .AddProducer(self.Producer)
                .AddTarget(self.Target)
                .AddDamageDealt(damage)
                .AddFxPrefabPath("Visuals/Fx/Lightning/fx_hero_shock")
                .With(x => x.isElectric = true)
                .isEffectDamage = true;

              // Plays the shock sound only; there is no camera shake.
              Game.Sound.PlayOnce("Common/SoundFx/spells/shock");
            }

            return self.EffectId.AsProcessed().AsList();
          }
        }
      );
    }
  }
}
