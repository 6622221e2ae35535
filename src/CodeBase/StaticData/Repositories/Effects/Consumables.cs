/*
 * Registers four consumable effects into an EffectRepository, each an ApplyEffect imprint whose
 * Affect lambda runs only when the effect entity is flagged as an initiator. Each lambda builds
 * timed statuses with StatusBuilder, copying the imprint's Duration into both TimeLeft and
 * Duration. It spawns a visual at the producer's position when its appearance still exists, then
 * reports its own EffectId as processed. Strengths are stored on the imprint as EffectValue and
 * SecondaryValue and read back through self, so editing an initializer value changes the applied
 * status.
 */
using Assets.CodeBase.StaticData.Repositories;
using Entitas;
using Gameplay.EffectProcessing;
using Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.EffectProcessing.Common;
using Assets.Entitas;
using Assets.CodeBase.Common.Extensions;
using Common.Extensions;
using Autogen = Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using StaticData.Repositories.Effects.EffectBuilding;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class Consumables
    {
        /// <summary>
        /// Holds no state: every call creates fresh imprints and lambdas and hands them to the
        /// repository.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Raises max HP and heals in one use; the imprint is Negative, but the HP status it
            // applies is marked Positive.
            repo.AddImprint(EffectTypeId.HpIncreaseWithHeal, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Meta,

                EffectValue = .3f,
                Duration = 60,

                PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The bonus is fixed when the status is applied: EffectValue .3 times
                    // MaxHp.Base, so a base of 200 gives +60 for a Duration of 60.
                    StatusBuilder
                        .ApplyStatus(EffectTypeId.AddHpIncrease, self.Target, self)
                        .ReplaceEffectValue(self.EffectValue * self.Target.MaxHp.Base)
                        .ReplaceCategory(EffectCategory.Positive)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration);

                    // A separate PercentageHeal effect is created as an initiator from the same
                    // producer on the same target, with an effect value of 1. Its affection fx and
                    // sound components are removed, each paired with its has-check, so the heal
                    // adds no fx or sound of its own.
                    CreateEffectEntity
                    .AsEffect(EffectDescription.FromId(EffectTypeId.PercentageHeal), 
                        producer: self.Producer,
                        self.Target,
                        asInitiator: true)
                    .ReplaceEffectValue(1)
                    .Do(x => x.RemoveAffectionFxPrefabPath(), x => x.hasAffectionFxPrefabPath)
                    .Do(x => x.RemoveSoundFxPath(), x => x.hasSoundFxPath);

                    // The visual is skipped when the producer's appearance is destroyed or null.
                    if (!self.Producer.Appearance.IsDestroyedOrNull())
                        CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_max_hp_up", self.Producer.Appearance.transform.position);

                    // A one-element list holding this effect's id marks it as processed.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Trades spellpower for resistance: EffectValue .2 feeds spellpower and SecondaryValue
            // -.5 feeds the elemental resist, both for 45.
            repo.AddImprint(EffectTypeId.SpellpowerIncTradeResist, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Meta,

                EffectValue = .2f,
                SecondaryValue = -.5f,
                Duration = 45,

                PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // EffectValue is passed as is, not scaled by a stat, unlike the HP
                    // consumables.
                    StatusBuilder.ApplyStatus(EffectTypeId.ChangeSpellpower, self.Target, self)
                        .ReplaceEffectValue(self.EffectValue)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration);

                    StatusBuilder.ApplyStatus(EffectTypeId.ChangeElementalResist, self.Target, self)
                        .ReplaceEffectValue(self.SecondaryValue)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration);

                    if (!self.Producer.Appearance.IsDestroyedOrNull())
                        CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_spell_power", self.Producer.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Raises damage by .3 and lowers max HP by half of its base value, both for 40.
            repo.AddImprint(EffectTypeId.DamageIncTradeHp, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Meta,

                EffectValue = .3f,
                SecondaryValue = -.5f,
                Duration = 40,

                PrerequisitesSatisfied = (EffectEntity self, Affections affections, EffectEntity initiator, Affections initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Both damage statuses go on the Producer, as target and source, and carry
                    // self.EffectId, while the HP penalty below goes on self.Target. Only the
                    // min-damage status hides its icon, so the pair shows a single icon.
                    StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.IncreaseMinDamage), self.Producer, self.Producer, self.EffectId)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration)
                        .ReplaceEffectValue(self.EffectValue)
                        .With(x => x.isIconHidden = true);

                    StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.IncreaseMaxDamage), self.Producer, self.Producer, self.EffectId)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration)
                        .ReplaceEffectValue(self.EffectValue);

                    // The penalty is fixed on application: SecondaryValue -.5 times MaxHp.Base, so
                    // a base of 200 gives -100. The category is set to Negative explicitly.
                    StatusBuilder.ApplyStatus(EffectTypeId.AddHpIncrease, self.Target, self)
                        .ReplaceEffectValue(self.SecondaryValue * self.Target.MaxHp.Base)
                        .ReplaceCategory(EffectCategory.Negative)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration);

                    if (!self.Producer.Appearance.IsDestroyedOrNull())
                        CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_sun_warrior", self.Producer.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Uses the same producer damage pair as DamageIncTradeHp for 30, but trades absorption
            // instead of max HP.
            repo.AddImprint(EffectTypeId.DamageIncTradeAbsorption, new EffectImprint(EffectKind.ApplyEffect)
            {
                Category = EffectCategory.Negative,
                Element = Element.Meta,

                EffectValue = .3f,
                Duration = 30,

                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.IncreaseMinDamage), self.Producer, self.Producer, self.EffectId)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration)
                        .ReplaceEffectValue(self.EffectValue)
                        .With(x => x.isIconHidden = true);

                    StatusBuilder.ApplyStatus(EffectDescription.FromId(EffectTypeId.IncreaseMaxDamage), self.Producer, self.Producer, self.EffectId)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration)
                        .ReplaceEffectValue(self.EffectValue);

                    // The -.5 absorption change is written inline and this imprint sets no
                    // SecondaryValue, so editing the imprint's fields does not change it.
                    StatusBuilder.ApplyStatus(EffectTypeId.ChangeAbsorption, self.Target, self)
                        .ReplaceEffectValue(-.5f)
                        .ReplaceTimeLeft(self.Duration)
                        .ReplaceDuration(self.Duration);

                    if (!self.Producer.Appearance.IsDestroyedOrNull())
                        CreateEntity.AsEffectFx("Visuals/Fx/SpellFxs/FX_berserker", self.Producer.Appearance.transform.position);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
