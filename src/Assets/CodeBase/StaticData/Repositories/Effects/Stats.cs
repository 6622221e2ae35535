/*
 * Registers stat-changing effect definitions ("imprints") in an EffectRepository, keyed by
 * EffectTypeId, so that later effect processing can look them up by id. Each imprint fixes a kind,
 * category, targeting mode, element, an optional default EffectValue, an optional duration and
 * optional visual prefab paths. Each imprint also carries two delegates: a prerequisite check that
 * passes only for the initiating effect, and an Affect step. The Affect step creates one or more
 * affection entities that carry producer, target and a StatChanged component, or reapplies a
 * status, and then returns the effect's own id marked as processed. The closing calls build
 * reapplying statuses from the resist and armor imprints registered above them.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Common.Extensions;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  /// <summary>
  /// Holds no state; its only member fills a repository passed in by the caller.
  /// </summary>
  public static class Stats
  {
    /// <summary>
    /// Adds every imprint in this class to repo in a fixed sequence; the status-reapply imprints
    /// come last and wrap EffectTypeIds that earlier calls in this method register. Nothing is
    /// returned; the repository is changed in place.
    /// </summary>
    public static void AddTo(EffectRepository repo)
    {
      // Flat HP increase; the prerequisite lets Affect run only when the effect entity is flagged
      // as initiator. SetsExternally targeting means this imprint does not choose its own target,
      // and Affect reads self.Target as already set. The default of 100 is passed to HPInc
      // unchanged.
      repo.AddImprint(EffectTypeId.AddHpIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 100f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The affection entity links back to the effect and copies its producer and target, so
            // whatever consumes StatChanged knows which stat to change on whom and who caused it;
            // the same three-step chain recurs in every imprint below.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.HPInc, self.EffectValue);
            // Affect reports its own id as processed, as a one-element list; every Affect in this
            // class returns in this form.
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Adds EffectValue, 0.7 by default, to the CritModifier stat as a plain value with no
      // percentage flag.
      repo.AddImprint(EffectTypeId.AddCritModifier,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.7f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.CritModifier, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Armor change marked as a percentage; the default 1.5 goes into StatChanged as is, and the
      // consumer of isPercentage decides how it is applied.
      repo.AddImprint(EffectTypeId.ChangeArmorPercentage,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 1.5f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The assignment applies to the object returned by the last call in the chain, which
            // is the one AddStatChanged returns, so isPercentage is set on that result.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.Armor, self.EffectValue)
              .isPercentage = true;
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Converts a fraction of the target's current effective armor into a flat change, not a
      // percentage change, so no isPercentage flag is set.
      repo.AddImprint(EffectTypeId.ChangeEffectiveArmorPercentage,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = -0.5f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // Reads the target's Armor at the moment Affect runs. For example, with effective
            // armor 200 and the default -0.5, modifier is -100 and armor is lowered by a flat 100.
            // The amount does not follow later armor changes on its own; the reapply imprint below
            // applies it again.
            float modifier = self.Target.MainStats[StatsMain.Armor].Effective * self.EffectValue;
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.Armor, modifier);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // ApplyEffect kind that does not change a stat itself; it puts a timed status, built from
      // the ChangeEffectiveArmorPercentage imprint, on the target. Its own EffectValue and
      // Duration are handed to that status, so altering them here changes the status.
      repo.AddImprint(EffectTypeId.ChangeEffectiveArmorPercentageReapply,
        new EffectImprint(EffectKind.ApplyEffect)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = -0.5f,
          Duration = 30f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The status is described by the ChangeEffectiveArmorPercentage id and bound to this
            // effect's producer and target. Its value is replaced with -0.5 by default, and both
            // its time left and its duration are set to this effect's Duration of 30, so each
            // reapply starts a full 30-unit timer.
            StatusBuilder
              .ReapplyStatus(
                EffectDescription.FromId(EffectTypeId.ChangeEffectiveArmorPercentage),
                self.Producer,
                self.Target)
              .ReplaceEffectValue(self.EffectValue)
              .ReplaceTimeLeft(self.Duration)
              .ReplaceDuration(self.Duration);      
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      repo.AddImprint(EffectTypeId.IncreaseSwiftnessPercentage,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 1.5f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.Swiftness, self.EffectValue)
              .isPercentage = true;
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Changes blood resistance by EffectValue, 0.75 by default, and names a resist fx prefab.
      // The imprint's Category stays Positive, while Affect gives the created affection its own
      // category based on the sign of the value.
      repo.AddImprint(EffectTypeId.ChangeResistBlood,
        new EffectImprint(EffectKind.ResistChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.75f,
          FxPrefabPath = "Visuals/Fx/ResistDownFx/ResistDownEffectBlood",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // A value above zero marks the affection Orange; zero or any negative value marks it
            // Purple. For example, 0.75 gives Orange, and the -1 passed in by the blood break
            // reapply call further down gives Purple.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.ResistBlood, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Radiance resistance change; same sign-based category and default 0.75 as the blood
      // variant, with its own fx prefab.
      repo.AddImprint(EffectTypeId.ChangeResistRadiance,
        new EffectImprint(EffectKind.ResistChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.75f,
          FxPrefabPath = "Visuals/Fx/ResistDownFx/ResistDownEffectRadiance",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.ResistRadiance, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Fire resistance change, with the same structure as the other elemental resist imprints;
      // FireBreakReapply below wraps this id.
      repo.AddImprint(EffectTypeId.ChangeResistFire,
        new EffectImprint(EffectKind.ResistChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.75f,
          FxPrefabPath = "Visuals/Fx/ResistDownFx/ResistDownEffectFire",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.ResistFire, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Ice resistance change, the id that IceBreakReapply wraps below; the sign-based category
      // rule is the same.
      repo.AddImprint(EffectTypeId.ChangeResistIce,
        new EffectImprint(EffectKind.ResistChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.75f,
          FxPrefabPath = "Visuals/Fx/ResistDownFx/ResistDownEffectFrost",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.ResistIce, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Poison resistance change; PoisonBreakReapply wraps this id.
      repo.AddImprint(EffectTypeId.ChangeResistPoison,
        new EffectImprint(EffectKind.ResistChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.75f,
          FxPrefabPath = "Visuals/Fx/ResistDownFx/ResistDownEffectPoison",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.ResistPoison, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Changes the combined ElementalResist stat rather than a single element. Both
      // ElementalBreakReapply and ElementalBreakWeakReapply at the end of AddTo point at this id.
      repo.AddImprint(EffectTypeId.ChangeElementalResist,
        new EffectImprint(EffectKind.ResistChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.75f,
          FxPrefabPath = "Visuals/Fx/ResistDownFx/AllResistDownEffect",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.ElementalResist, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Flat Strength change of 1 by default. Unlike most FixedStatChange imprints here, the
      // affection gets an Orange or Purple category chosen by sign.
      repo.AddImprint(EffectTypeId.ChangeStrength,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 1f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The category step runs before AddStatChanged, on the same affection entity. An
            // EffectValue of 0 leads to Purple.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.Strength, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Flat Agility change with the same sign-based category rule as Strength.
      repo.AddImprint(EffectTypeId.ChangeAgility,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 1f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .ReplaceCategory(self.EffectValue > 0 ? global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Orange : global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Purple)
              .AddStatChanged(StatsMain.Agility, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Adds EffectValue, 0.5 by default, to ElementalProcChance, as a plain value with no
      // percentage flag.
      repo.AddImprint(EffectTypeId.IncreaseElementalProcChance,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.5f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.ElementalProcChance, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Adds 3 by default to CosmosDmgInc. No fx prefab is set, unlike the other elemental damage
      // increases that follow.
      repo.AddImprint(EffectTypeId.AddCosmosDmgIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 3f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.CosmosDmgInc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Blood damage increase of 3 by default, with an enchant fx prefab path. HeroWeaponFx is not
      // set here, while the radiance, poison, fire and ice variants below set it to true.
      repo.AddImprint(EffectTypeId.AddBloodDmgIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 3f,
          FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Blood/Enchant_Blood",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.BloodDmgInc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Radiance damage increase; HeroWeaponFx is true together with the enchant prefab path, and
      // Affect adds 3 by default to RadianceDmgInc.
      repo.AddImprint(EffectTypeId.AddRadianceDmgIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 3f,
          FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Radiance/Enchant_Radiance",
          HeroWeaponFx = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.RadianceDmgInc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Poison damage increase with the same default, fx prefab and HeroWeaponFx settings as the
      // radiance variant.
      repo.AddImprint(EffectTypeId.AddPoisonDmgIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 3f,
          FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Poison/Enchant_Poison",
          HeroWeaponFx = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.PoisonDmgInc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Fire damage increase; Affect adds EffectValue to FireDmgInc, with enchant fx and
      // HeroWeaponFx set.
      repo.AddImprint(EffectTypeId.AddFireDmgIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 3f,
          FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Fire/Enchant_Fire",
          HeroWeaponFx = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.FireDmgInc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Ice damage increase; the prefab path uses a frost enchant while the stat is IceDmgInc.
      repo.AddImprint(EffectTypeId.AddIceDmgIncrease,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 3f,
          FxPrefabPath = "Gameplay/Items/Weapons/Enchant/Enchant_Frost/Enchant_Frost",
          HeroWeaponFx = true,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.IceDmgInc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Minimum damage change of 1.5 by default, marked as a percentage like the Armor and
      // Swiftness changes.
      repo.AddImprint(EffectTypeId.IncreaseMinDamage,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 1.5f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // isPercentage is assigned on the object AddStatChanged returns, the same pattern as
            // the other percentage changes.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.MinDamage, self.EffectValue)
              .isPercentage = true;
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Maximum damage counterpart of IncreaseMinDamage, with the same default value and
      // percentage flag.
      repo.AddImprint(EffectTypeId.IncreaseMaxDamage,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 1.5f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.MaxDamage, self.EffectValue)
              .isPercentage = true;
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );

      // Uses Producer targeting instead of SetsExternally and sets no EffectValue in the imprint.
      repo.AddImprint(EffectTypeId.AddIgnoreArmor,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.Producer,
          Element = Element.Meta,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The amount is the literal 0.5, not self.EffectValue, so any EffectValue given to
            // this effect has no effect on how much IgnoreArmorPerc changes.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.IgnoreArmorPerc, 0.5f);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // HP regen increase of 1 by default with Producer targeting; besides the stat change, it
      // spawns an activation fx.
      repo.AddImprint(EffectTypeId.IncreaseHPRegen,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.Producer,
          Element = Element.Meta,
          EffectValue = 1f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The stat change is recorded on self.Target, while the fx below is placed at the
            // producer's position.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.HPRegen, self.EffectValue);
            // The fx is spawned only if the producer still has an Appearance that is neither null
            // nor destroyed, so reading its transform cannot fail on a missing view; without a
            // view, only the fx is skipped and the stat change above still stands.
            if (!self.Producer.Appearance.IsDestroyedOrNull())
              Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_hp_regen_activation", self.Producer.Appearance.transform.position);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Adds EffectValue, 0.1 by default, to SpellPower as a plain value.
      repo.AddImprint(EffectTypeId.ChangeSpellpower,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.1f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.SpellPower, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
     
      // Adds 0.1 by default to the Absorb stat, following the same pattern as SpellPower.
      repo.AddImprint(EffectTypeId.ChangeAbsorption,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.1f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.Absorb, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
     
      // Raises two upgrade chances from one effect. The imprint sets no EffectValue, so both
      // changes use whatever value the effect entity carries when Affect runs.
      repo.AddImprint(EffectTypeId.AddItemAscensionChance,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.Producer,
          Element = Element.Meta,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The first affection changes ItemUpgradeChance.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.ItemUpgradeChance, self.EffectValue);
            // The second, separate affection gives RingUpgradeChance the same value, so one effect
            // yields two StatChanged entities with identical producer and target.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.RingUpgradeChance, self.EffectValue);
            // As in the HP regen imprint, the fx is spawned only while the producer's Appearance
            // exists, and at its position.
            if (!self.Producer.Appearance.IsDestroyedOrNull())
              Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_item_upgrade_chance", self.Producer.Appearance.transform.position);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Adds 0.5 by default to LifeStealPerc and names a life steal status fx prefab in the
      // imprint rather than spawning it in Affect.
      repo.AddImprint(EffectTypeId.AddLifeStealPerc,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 0.5f,
          FxPrefabPath = "Visuals/Fx/LifeStealStatus/LifeStealStatus",
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.LifeStealPerc, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Adds 35 by default to StaminaRegenFreq, with no fx.
      repo.AddImprint(EffectTypeId.IncreaseStaminaRegen,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 35f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.StaminaRegenFreq, self.EffectValue);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // A stronger stamina imprint. It adds 100 by default to StaminaRegenFreq, adds a second
      // fixed change, and spawns fx at the producer.
      repo.AddImprint(EffectTypeId.SuperStaminaRegen,
        new EffectImprint(EffectKind.FixedStatChange)
        {
          Category = global::CodeBase.StaticData.Repositories.Effects.EffectCategory.Positive,
          Targeting = EffectTargeting.SetsExternally,
          Element = Element.Meta,
          EffectValue = 100f,
          PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
          Affect = (self, affections, initiator, initiatorAffections) =>
          {
            // The first affection carries the configurable EffectValue.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.StaminaRegenFreq, self.EffectValue);
            // The second affection always adds a constant 1 to StaminaRestorationDelayDecrease,
            // whatever EffectValue is.
            CreateAffectionEntity.AsAffectionOf(self)
              .AddProducer(self.Producer)
              .AddTarget(self.Target)
              .AddStatChanged(StatsMain.StaminaRestorationDelayDecrease, 1f);
            // The fx is placed at the producer's position and spawned only when its Appearance is
            // present.
            if (!self.Producer.Appearance.IsDestroyedOrNull())
              Assets.Entitas.CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_stamina_regen_activation", self.Producer.Appearance.transform.position);
            return self.EffectId
              .AsProcessed()
              .AsList();
          }
        }
      );
      
      // Each break imprint comes from StatusBuilder.StatusReapply, given a status kind, the resist
      // imprint id that it reapplies, two numbers and a trailing 0. The wrapped id must be one
      // registered earlier in AddTo, here ChangeResistFire.
      repo.AddImprint(EffectTypeId.FireBreakReapply, StatusBuilder.StatusReapply(EffectKind.FireBreak, EffectTypeId.ChangeResistFire, 5f, -1f, 0));                     
      repo.AddImprint(EffectTypeId.IceBreakReapply, StatusBuilder.StatusReapply(EffectKind.IceBreak, EffectTypeId.ChangeResistIce, 5f, -1f, 0));
      repo.AddImprint(EffectTypeId.PoisonBreakReapply, StatusBuilder.StatusReapply(EffectKind.PoisonBreak, EffectTypeId.ChangeResistPoison, 5f, -1f, 0));
      repo.AddImprint(EffectTypeId.RadianceBreakReapply, StatusBuilder.StatusReapply(EffectKind.RadianceBreak, EffectTypeId.ChangeResistRadiance, 5f, -1f, 0));
      repo.AddImprint(EffectTypeId.BloodBreakReapply, StatusBuilder.StatusReapply(EffectKind.BloodBreak, EffectTypeId.ChangeResistBlood, 5f, -1f, 0));
      repo.AddImprint(EffectTypeId.ElementalBreakReapply, StatusBuilder.StatusReapply(EffectKind.ResistBreak, EffectTypeId.ChangeElementalResist, 5f, -1f, 0));       
      // Same kind and wrapped id as ElementalBreakReapply on the previous line; only the two
      // numbers differ, 3 and -0.3 instead of 5 and -1.
      repo.AddImprint(EffectTypeId.ElementalBreakWeakReapply, StatusBuilder.StatusReapply(EffectKind.ResistBreak, EffectTypeId.ChangeElementalResist, 3f, -0.3f, 0));         
      // Uses the on-hit builder, which also takes an element (Meta here). It wraps
      // ChangeEffectiveArmorPercentage, so each application works out a flat armor change from the
      // target's effective armor at that moment, as shown above.
      repo.AddImprint(EffectTypeId.ArmorBreakOnHit, StatusBuilder.StatusReapplyOnHit(EffectKind.ArmorBreak, EffectTypeId.ChangeEffectiveArmorPercentage, Element.Meta, 60f, -0.5f, 0));
    }
  }
}
