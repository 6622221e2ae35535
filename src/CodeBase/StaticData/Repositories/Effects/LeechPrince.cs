/*
 * Registers a boss's blood-element effects as imprints in an effect repository, each pairing
 * default values with an Affect callback that runs only when the effect entity is an initiator.
 * Two counters on the producer's attached entity tie the abilities together. DrainLifeAccumulate
 * adds to DrainedLife, and BloodWall turns that total into bonus damage and zeroes it. The two
 * sacrifice effects increment SacrificeCount, and BloodRain and BloodPikes read it, reset it and
 * scale their spawns by it, so the feeding effects must resolve before the payoff to matter. Every
 * callback returns its own effect id marked as processed, on every path.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common.Extensions.Linq;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Gameplay;
using CodeBase.Gameplay.Content;
using CodeBase.Settings;
using CodeBase.View.Components.BossStuff;
using CodeBase.View.Components.StatusAp;
using CodeBase.View.Controllers.Enemies.Death;
using DG.Tweening;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
    /// <summary>
    /// Holds no state; all behaviour lives in the lambdas registered by AddTo, which read and write
    /// components on the producer's entity at effect time.
    /// </summary>
    public class LeechPrince
    {
        /// <summary>
        /// Adds eight imprints to the repository; calling it twice would register the same
        /// EffectTypeId keys again, with whatever result AddImprint gives for duplicates.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // Deals blood damage to an externally chosen target and banks the same amount on the
            // producer as DrainedLife, which BloodWall later spends.
            repo.AddImprint(EffectTypeId.DrainLifeAccumulate, new EffectImprint(EffectKind.LifeDrain)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Blood,
                EffectValue = 70f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // A producer that lands in its own target set is skipped, so the boss never
                    // drains itself.
                    if (self.Target == self.Producer)
                        return self.EffectId.AsProcessed().AsList();

                    // The player is only drained while already carrying a BloodDot status; without
                    // one the effect finishes with no damage and nothing banked.
                    if (self.Target == Player.Get && !self.Target.HasStatusOfKind(EffectKind.BloodDot))
                        return self.EffectId.AsProcessed().AsList();

                    // Inorganic or effect-immune targets also produce nothing, so DrainedLife only
                    // grows when a damage affection is actually created.
                    if (self.Target.Substance == Mechanics.Substance.Organic &&
                        !self.Target.State.IsEffectImmune)
                    {
                        // The damage goes through a separate affection entity with its value
                        // hidden and blow-up on a lethal hit, rather than being applied directly
                        // here.
                        CreateAffectionEntity.AsAffectionOf(self)
                           .AddProducer(self.Producer)
                           .AddTarget(self.Target)
                           .AddDamageDealt(self.EffectValue)
                           .ReplaceElement(Mechanics.Element.Blood)
                           .ReplaceFxPrefabPath("Visuals/Fx/LifeDrain/LifeDrain")
                           .With(x => x.isBlowUpIfLethal = true).With(x => x.isValueHidden = true)
                           .isEffectDamage = true;

                        // Here AttachedEntity is dereferenced without a null check, unlike
                        // BloodWall, so it relies on the producer having an attached entity.
                        var bossSelf = self.Producer.AttachedEntity();

                        // A missing component counts as zero; for example, two drains of 70 leave
                        // DrainedLife at 140.
                        var prev = bossSelf.hasDrainedLife ? bossSelf.DrainedLife : 0f;
                        // The nominal EffectValue is banked, not the damage the target actually
                        // takes after resistances, so BloodWall scales with drain count.
                        bossSelf.ReplaceDrainedLife(prev + self.EffectValue);

                        // The camera shake sits inside the organic branch and fires once per
                        // successful drain.
                        CreateEntity.AsStrongCameraShake();
                    }

                    // Skipped and successful drains report completion the same way.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Spawns a stun prefab on the floor and arms it with blood damage that grows with the
            // producer's banked DrainedLife.
            repo.AddImprint(EffectTypeId.BloodWall, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Blood,
                EffectValue = 50f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The prefab is loaded by resource path on each cast.
                    var prefab = ResourceManager.Get<GameObject>("Visuals/Fx/BloodStun/BloodStun");
                    // NearestFloorPosition puts the prefab on the ground below the effect's world
                    // position, even when the effect fires in mid-air.
                    var instance =
                        Injected.Instantiate(prefab, self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    // The prefab must contain an ApplyEffectOnEvent child; the damage is
                    // configured on it here and is applied later, when its own event fires.
                    var content = instance.GetComponentInChildren<ApplyEffectOnEvent>();
                    // Setting the producer credits the delayed damage to the boss, not to the
                    // spawned object.
                    content.SetProducer(self.Producer);

                    // Unlike DrainLifeAccumulate, every use of the attached entity below tolerates
                    // null.
                    var bossSelf = self.Producer.AttachedEntity();
                    // The difficulty setting is read through the MinionController; any other
                    // monster type falls back to the Normal divisor.
                    var boss = bossSelf?.GameMonster as MinionController;
                    // Value is DrainedLife divided by 5, 4 or 3 on Easy, Normal or Hard, plus the
                    // spell-power-scaled base of 50. For example, 280 banked on Hard gives 93.3
                    // plus the scaled 50; with nothing banked only the scaled base is used.
                    var value = bossSelf != null && bossSelf.hasDrainedLife
                        ? bossSelf.DrainedLife / (boss == null
                              ? 4f
                              : boss.GameSettings.Gameplay.CurrentDifficulty switch
                              {
                                  GameplayDifficulty.Easy => 5f,
                                  GameplayDifficulty.Normal => 4f,
                                  GameplayDifficulty.Hard => 3f,
                                  _ => 4f
                              }) +
                          self.EffectValue.ScaledBySpellPower(self)
                        : self.EffectValue.ScaledBySpellPower(self);
                    // Resetting after the read means each banked drain boosts one wall only; a
                    // second wall cast right away deals just the base amount.
                    bossSelf?.Do(x => x.ReplaceDrainedLife(0));

                    // DamageNonSelf is added to the spawned object's effect list with the computed
                    // value, a radius of 200 and the blood element.
                    content.Effects.Add(EffectDescription.FromId(EffectTypeId.DamageNonSelf).With(x =>
                                                          {
                                                              // The lambda captures the value computed above, so
                                                              // resetting DrainedLife afterwards does not change
                                                              // it.
                                                              x.Effect.Value = value;
                                                              x.Effect.Aoe = 200;
                                                          })
                                                         .With(x => x.Effect.Element = Mechanics.Element.Blood));
                    // The damage is deferred to the spawned object, so the effect is marked
                    // processed at once.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Hits only the boss's adds or summons for 1 damage and counts each valid hit toward
            // SacrificeCount.
            repo.AddImprint(EffectTypeId.SacrificeSummonsWithCount, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Mechanics.Element.Blood,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Both flags are compared with != true, so a null attached entity is treated
                    // like a non-add and skipped.
                    var selfTarget = self.Target.AttachedEntity();
                    // Only targets flagged as boss add or summon pass; anything else, the player
                    // included, ends the effect with no damage and no count.
                    if (selfTarget?.isBossAdd != true && selfTarget?.isSummon != true)
                        return self.EffectId.AsProcessed().AsList();

                    ((Monster)self.Target).BlowUpType = BlowUpType.Default;
                    // Setting BlowUpType first makes a lethal hit use the default blow-up; the
                    // cast assumes every add or summon is a Monster.
                    CreateAffectionEntity.AsAffectionOf(self)
                      .AddProducer(self.Producer)
                      .AddTarget(self.Target)
                      .AddDamageDealt(self.EffectValue)
                      .ReplaceElement(self.hasElement ? self.Element : Mechanics.Element.Blood)
                      .With(x => x.isValueHidden = true)
                      .With(x => x.isBlowUpIfLethal = true)
                      .isEffectDamage = true;

                    // The count is stored on the producer, not the target, so the total builds up
                    // across all sacrificed minions.
                    var producerEntity = self.Producer.AttachedEntity();
                    // Each valid hit adds one whether or not the 1 damage kills; three summons hit
                    // gives a count of 3.
                    var sacrificeCount = producerEntity.hasSacrificeCount ? producerEntity.SacrificeCount : 0;
                    producerEntity.ReplaceSacrificeCount(sacrificeCount + 1);

                    // Ineligible and sacrificed targets both report completion the same way.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // Spends the SacrificeCount banked by the sacrifice effects on a blood-rain spawner
            // sized by that count.
            repo.AddImprint(EffectTypeId.BloodRain, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Blood,
                EffectValue = 50f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The producer entity may be null here; the null-conditional reads then treat
                    // the count as zero.
                    var producerEntity = self.Producer.AttachedEntity();
                    var sacrificeCount = producerEntity?.hasSacrificeCount == true ? producerEntity.SacrificeCount : 0;
                    // The counter is cleared before the zero check, so a cast with no sacrifices
                    // still leaves it at zero.
                    producerEntity?.Do(x => x.ReplaceSacrificeCount(0));

                    // With nothing sacrificed the rain is not spawned at all.
                    if (sacrificeCount <= 0)
                        return self.EffectId.AsProcessed().AsList();

                    // The spawner prefab is loaded only after the count check, so empty casts load
                    // nothing.
                    var prefab = ResourceManager.Get<GameObject>("Gameplay/Enemies/OldMill/leechPrince/bloodRain/bloodRainSpawner");
                    var instance = Injected.Instantiate(prefab, self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    // The prefab must contain a Spawner child, since it is configured below
                    // without a null check.
                    var spawner = instance.GetComponentInChildren<Spawner>();

                    // BossDependantGameObject links the spawner to the boss controller; the parent
                    // is null when the producer is not a MinionController.
                    spawner.AddComponent<BossDependantGameObject>()
                           .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // Spawned hits are credited to the boss's producer.
                    spawner.SetProducer(self.Producer);
                    // The spawn cap is twice the sacrifices plus 10; for example, 3 sacrifices
                    // allow 16 spawns and 1 allows 12.
                    spawner.MaxCount = sacrificeCount * 2 + 10;

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Works like SacrificeSummonsWithCount but deals 1000 damage and raises a fast blood
            // spike under the victim.
            repo.AddImprint(EffectTypeId.SacrificeToBloodPikeDamageWithCount, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Mechanics.Element.Blood,
                EffectValue = 1000f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The same add-or-summon filter applies; a null attached entity is skipped.
                    var selfTarget = self.Target.AttachedEntity();
                    // Ineligible targets get no spike and no count.
                    if (selfTarget?.isBossAdd != true && selfTarget?.isSummon != true)
                        return self.EffectId.AsProcessed().AsList();

                    ((Monster) self.Target).BlowUpType = BlowUpType.Default;

                    // The target's bottom point is read before the damage affection is created and
                    // is where the spike appears.
                    var bottom = self.Target.Appearance.Bottom;

                    // The damage uses the effect's own element when one is set, otherwise blood,
                    // with its value hidden and blow-up on lethal.
                    CreateAffectionEntity.AsAffectionOf(self)
                                         .AddProducer(self.Producer)
                                         .AddTarget(self.Target)
                                         .AddDamageDealt(self.EffectValue)
                                         .ReplaceElement(self.hasElement ? self.Element : Mechanics.Element.Blood)
                                         .With(x => x.isValueHidden = true)
                                         .With(x => x.isBlowUpIfLethal = true)
                                         .isEffectDamage = true;

                    // The spike is purely visual; no effect is attached to this instance.
                    var prefab = ResourceManager.Get<GameObject>("Visuals/Fx/BloodSpikes/BloodSpike_Fast");
                    Injected.Instantiate(prefab, bottom, Quaternion.identity);

                    // As in the other sacrifice effect, the producer entity is used without a null
                    // check.
                    var producerEntity = self.Producer.AttachedEntity();
                    // Each sacrificed minion adds one to the same counter that BloodRain and
                    // BloodPikes consume.
                    var sacrificeCount = producerEntity.hasSacrificeCount ? producerEntity.SacrificeCount : 0;
                    producerEntity.ReplaceSacrificeCount(sacrificeCount + 1);

                    // Completion is reported the same way for every branch.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Spends SacrificeCount by raising one spike near the hero per sacrifice, each armed
            // with player damage and a difficulty-scaled bleed.
            repo.AddImprint(EffectTypeId.BloodPikes, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Blood,
                EffectValue = 50f,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // As in BloodRain, a null producer entity counts as zero sacrifices.
                    var producerEntity = self.Producer.AttachedEntity();
                    var sacrificeCount = producerEntity?.hasSacrificeCount == true ? producerEntity.SacrificeCount : 0;
                    // The counter is cleared at once, so spikes are not raised again from the same
                    // sacrifices.
                    producerEntity?.Do(x => x.ReplaceSacrificeCount(0));

                    // Zero sacrifices means no spikes.
                    if (sacrificeCount <= 0)
                        return self.EffectId.AsProcessed().AsList();

                    // One spike per sacrifice: four sacrificed minions raise four spikes.
                    for (int i = 0; i < sacrificeCount; i++)
                    {
                        // The prefab is fetched on every pass of the loop.
                        var prefab = ResourceManager.Get<GameObject>(
                            "Gameplay/Enemies/OldMill/leechPrince/bloodPikes/BloodSpike_Hero");
                        // Spikes aim at the hero's floor position and spread randomly up to half a
                        // unit left or right, so several spikes do not all stack on one point.
                        var ghPosition = Assets.CodeBase.Common.Game.Hero.Bottom.NearestFloorPosition()
                                               .AddX(UnityEngine.Random.Range(-0.5f, 0.5f));
                        // Each spike is spawned without rotation at its jittered position.
                        var instance = Injected.Instantiate(prefab, ghPosition,
                            Quaternion.identity);

                        // The controller supplies both the BossDependantGameObject parent and the
                        // difficulty; when it is null the Normal values are used.
                        var boss = producerEntity?.GameMonster as MinionController;
                        // The dependency component is added before the effect check, so even a
                        // spike without effects stays linked to the boss.
                        instance.AddComponent<BossDependantGameObject>().With(x => x.Parent = boss);
                        var content = instance.GetComponentInChildren<ApplyEffectOnEvent>();
                        // A spike whose prefab has no ApplyEffectOnEvent stays visual only and the
                        // loop moves to the next one.
                        if (content == null)
                            continue;

                        // Adds 50 player-only damage in a radius of 150, then a BleedAmplify whose
                        // value and amplification are 2, 3 or 4 and whose duration is 8, 10 or 20
                        // on Easy, Normal or Hard.
                        content.Do(x => x.SetProducer(self.Producer))
                               .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.DamagePlayerOnly)
                                                                       .With(e => e.Effect.Value = 50)
                                                                       .With(e => e.Effect.Aoe = 150)))
                            .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify)
                                                                    .With(e => e.Effect.Value =
                                                                        boss == null
                                                                            ? 3
                                                                            : boss.GameSettings.Gameplay.CurrentDifficulty switch
                                                                            {
                                                                                GameplayDifficulty.Easy => 2,
                                                                                GameplayDifficulty.Normal => 3,
                                                                                GameplayDifficulty.Hard => 4,
                                                                                _ => 3
                                                                            })
                                                                    .With(e => e.Effect.ValueAmplification = boss == null
                                                                            ? 3
                                                                            : boss.GameSettings.Gameplay.CurrentDifficulty switch
                                                                            {
                                                                                GameplayDifficulty.Easy => 2,
                                                                                GameplayDifficulty.Normal => 3,
                                                                                GameplayDifficulty.Hard => 4,
                                                                                _ => 3
                                                                            })
                                                                    .With(e => e.Effect.Aoe = 150)
                                                                    .With(e => e.Effect.Duration = boss == null
                                                                            ? 10
                                                                            : boss.GameSettings.Gameplay.CurrentDifficulty switch
                                                                            {
                                                                                GameplayDifficulty.Easy => 8,
                                                                                GameplayDifficulty.Normal => 10,
                                                                                GameplayDifficulty.Hard => 20,
                                                                                _ => 10
                                                                            })));
                    }

                    // The spikes apply their effects later through their own events.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Cuts the player for blood damage and applies a difficulty-scaled bleed; other
            // targets are left untouched.
            repo.AddImprint(EffectTypeId.BloodCutDamage, new EffectImprint(EffectKind.Damage)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Mechanics.Element.Blood,
                EffectValue = 100f,
                Aoe = 150f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The null-conditional chain lets the difficulty fall back to Normal when the
                    // producer has no attached entity or is not a MinionController.
                    var boss = self.Producer.AttachedEntity()?.GameMonster as MinionController;
                    
                    // Only the player is hit; other targets in the externally set group are
                    // ignored.
                    if (self.Target == Player.Get)
                    {
                        // The damage uses EffectValue, 100 by default, with the effect's element
                        // when set, otherwise blood.
                        CreateAffectionEntity.AsAffectionOf(self)
                                             .AddProducer(self.Producer)
                                             .AddTarget(self.Target)
                                             .AddDamageDealt(self.EffectValue)
                                             .ReplaceElement(self.hasElement
                                                  ? self.Element
                                                  : Mechanics.Element.Blood)
                                             .With(x => x.isEffectDamage = true);
                        // The bleed is created directly as an effect entity on the player, not
                        // spawned like BloodPikes; value and amplification are 2, 3 or 4 and
                        // duration is 6, 8 or 15 on Easy, Normal or Hard.
                        CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.BleedAmplify), self.Producer, self.Target, true)
                                          .ReplaceEffectValue(boss == null ? 3 : boss.GameSettings.Gameplay.CurrentDifficulty switch
                                           {
                                               GameplayDifficulty.Easy => 2,
                                               GameplayDifficulty.Normal => 3,
                                               GameplayDifficulty.Hard => 4,
                                               _ => 3
                                           }).ReplaceValueAmplification(boss == null ? 3 : boss.GameSettings.Gameplay.CurrentDifficulty switch
                                           {
                                               GameplayDifficulty.Easy => 2,
                                               GameplayDifficulty.Normal => 3,
                                               GameplayDifficulty.Hard => 4,
                                               _ => 3
                                           }).ReplaceDuration(boss == null ? 8 : boss.GameSettings.Gameplay.CurrentDifficulty switch
                                           {
                                               GameplayDifficulty.Easy => 6,
                                               GameplayDifficulty.Normal => 8,
                                               GameplayDifficulty.Hard => 15,
                                               _ => 8
                                           });
                    }

                    // Non-player targets fall through to here with no damage done.
                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Deals a small blood drain to non-player organic targets and heals the producer by
            // the same amount.
            repo.AddImprint(EffectTypeId.LeechPrinceLifeDrain, new EffectImprint(EffectKind.Heal)
            {
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Category = EffectCategory.Negative,
                Element = Mechanics.Element.Blood,
                EffectValue = 1f,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The producer is excluded so it does not drain and heal itself in one step.
                    if (self.Target == self.Producer)
                        return self.EffectId.AsProcessed().AsList();

                    // Unlike DrainLifeAccumulate, the player is never drained here, whatever
                    // statuses they carry.
                    if (self.Target == Player.Get)
                        return self.EffectId.AsProcessed().AsList();
                    // Inorganic or effect-immune targets yield no damage and no heal.
                    if (self.Target.Substance == Mechanics.Substance.Organic &&
                        !self.Target.State.IsEffectImmune)
                    {
                        // The damage shows its value, unlike the other drains, and uses its own
                        // suck-out effect.
                        CreateAffectionEntity.AsAffectionOf(self)
                           .AddProducer(self.Producer)
                           .AddTarget(self.Target)
                           .AddDamageDealt(self.EffectValue)
                           .ReplaceElement(Mechanics.Element.Blood)
                           .ReplaceFxPrefabPath("Gameplay/Enemies/OldMill/devouredGuard/DevouredGuard_SuckOut/DevouredGuard_SuckOut")
                           .With(x => x.isBlowUpIfLethal = true)
                           .isEffectDamage = true;

                        // The heal is a second affection aimed back at the producer for the
                        // nominal EffectValue; with the default of 1, each drained target heals
                        // the boss by 1.
                        CreateAffectionEntity.AsAffectionOf(self)
                           .AddHealed(self.EffectValue)
                           .AddProducer(self.Producer)
                           .AddTarget(self.Producer);
                    }

                    // Every path reports the effect as processed.
                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
