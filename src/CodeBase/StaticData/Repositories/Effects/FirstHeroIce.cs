/*
 * Registers five ice effect imprints for a boss with the effect repository. Four are spell effects
 * that act only when the effect instance is the initiator. Three of them spawn a prefab, tie it to
 * the producer's minion through BossDependantGameObject and set up its child components. The
 * weapon and spear prefabs are loaded with a FreezeBuildupDamageOnFrostPlayerOnly description that
 * carries the spell's own EffectValue, while the fog prefab gets a fuse time. The ice ball and the
 * shared freeze effect deal damage directly, and every Affect path returns the effect's own id
 * marked as processed in a one-item list.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay;
using CodeBase.View.Components;
using CodeBase.View.Components.BossStuff;
using Gameplay;
using Gameplay.BehaviourModules.Objects;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using Gameplay.Extencions;
using Mechanics;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class FirstHeroIce
    {
        public static void AddTo(EffectRepository repo)
        {
            repo.AddImprint(EffectTypeId.FirstHeroIceWeapons, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 60,
                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    var effect = Injected.Instantiate(ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/WeaponFall/WeaponFall"),
                        Assets.CodeBase.Common.Game.Hero.Bottom.NearestFloorPosition(), Quaternion.identity);

                    // AttachedEntity may give null, and then the null-conditional leaves Parent
                    // null; the `as` cast also gives null when GameMonster isn't a
                    // MinionController.
                    var producerEntity = self.Producer.AttachedEntity();

                    effect.AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // Only the first ApplyEffectOnEvent found in the prefab's hierarchy is
                    // configured.
                    ApplyEffectOnEvent producer = effect.GetComponentInChildren<ApplyEffectOnEvent>();

                    // A prefab without this component still spawns, unconfigured, and the effect
                    // still reports itself processed.
                    if (producer == null) return self.EffectId.AsProcessed().AsList();

                    // The producer is passed on so hits are attributed to the caster, and the
                    // added freeze-damage description takes this imprint's EffectValue (60 by
                    // default) with a 400 area.
                    producer
                        .Do(x => x.SetProducer(self.Producer))
                        .Do(x => x.Effects.Add(EffectDescription
                            .FromId(EffectTypeId.FreezeBuildupDamageOnFrostPlayerOnly)
                            .With(e => e.Effect.Value = self.EffectValue)
                            .With(e => e.Effect.Element = Element.Ice)
                            .With(e => e.Effect.Aoe = 400f)));
                    
                    return self.EffectId.AsProcessed().AsList();
                }

            });

            repo.AddImprint(EffectTypeId.FirstHeroIceSpear, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 55,
                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    // Unlike the weapon fall, the spear is placed under the effect's own world
                    // position, not under the hero.
                    var effect = Injected.Instantiate(ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/SpearFall/SpearFall"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    var producerEntity = self.Producer.AttachedEntity();

                    effect.AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // Passing true includes inactive children, and the null-conditional skips the
                    // whole Do chain when no wave exists. Effect is assigned rather than appended,
                    // and no Aoe is set here, so the wave keeps its own area handling.
                    effect.GetComponentInChildren<ExplosionDamagingWave>(true)
                        ?.Do(x => x.SetProducer(self.Producer))
                        .Do(x => x.Effect = EffectDescription.FromId(EffectTypeId.FreezeBuildupDamageOnFrostPlayerOnly)
                            .With(e => e.Effect.Value = self.EffectValue)
                            .With(e => e.Effect.Element = Element.Ice));

                    return self.EffectId.AsProcessed().AsList();
                }

            });

            // No prefab is spawned: damage is recorded straight onto the target.
            repo.AddImprint(EffectTypeId.FirstHeroIceBallDamage, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 44,
                Aoe = 300,

                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    float damage = self.EffectValue;

                    // With the default value, 44 becomes 66 when the target already has an IceDot
                    // status.
                    if (self.Target.HasStatusOfKind(EffectKind.IceDot))
                        damage *= 1.5f;
                    
                    // Builds the affection record: producer, target, damage dealt, Ice element and
                    // the effect-damage flag.
                    self.AsAffectionOf().AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(damage)
                        .ReplaceElement(Element.Ice)
                        .isEffectDamage = true;

                    return self.EffectId.AsProcessed().AsList();
                }
            });
            // The kind is ResistBreak, and its EffectValue of 50 is used as the fuse time of the
            // spawned steam, not as damage.
            repo.AddImprint(EffectTypeId.FirstHeroIceFog, new EffectImprint(EffectKind.ResistBreak)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Ice,
                EffectValue = 50f,

                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    // Spawned at the hero's world position, not snapped to the floor like the
                    // other spells.
                    var effect = Injected.Instantiate(ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FrozenSteam"),
                        Assets.CodeBase.Common.Game.Hero.WorldPosition, Quaternion.identity);

                    var producerEntity = self.Producer.AttachedEntity();

                    effect.AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // Without the includeInactive argument only active components are found; the
                    // self-destruct is enabled and given the fuse time.
                    effect.GetComponentInChildren<SelfDestructAnimated>()
                        .With(x => x.enabled = true)
                        .SetFuseTime(self.EffectValue);

                    return self.EffectId.AsProcessed().AsList();
                }
            });

            // Shared by the weapon and spear spells, which overwrite its Value with their own
            // EffectValue. It has no Targeting or AffectingWithoutTarget settings, unlike the
            // spell imprints above.
            repo.AddImprint(EffectTypeId.FreezeBuildupDamageOnFrostPlayerOnly, new EffectImprint(EffectKind.IceDamage)
            {
                Category = EffectCategory.Negative,
                Element = Element.Ice,
                EffectValue = 50f,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    // Targets other than the player are marked processed with no damage and no
                    // buildup.
                    if (self.Target != Player.Get)
                        return self.EffectId.AsProcessed().AsList();
                    
                    // Deals EffectValue as ice effect damage before any freeze buildup is applied.
                    self.AsAffectionOf().AddProducer(self.Producer).AddTarget(self.Target)
                        .AddDamageDealt(self.EffectValue)
                        .ReplaceElement(Element.Ice)
                        .isEffectDamage = true;

                    // Freeze buildup is 30, or 60 when the player already has an IceDot status.
                    int value = 30;

                    if (self.Target.HasStatusOfKind(EffectKind.IceDot))
                        value *= 2;
                    // Creates a separate FreezeBuildupGainer effect from producer to target and
                    // replaces its value with the buildup computed above.
                    EffectDescription.FromId(EffectTypeId.FreezeBuildupGainer)
                        .AsEffect(self.Producer, self.Target, true)
                        .ReplaceEffectValue(value);

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
