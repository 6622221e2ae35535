/*
 * Registers two poison effect imprints for a boss, each acting only when the effect instance is
 * the initiator. Each one spawns a poison prefab on the floor under the hero and ties it to the
 * producer's minion through BossDependantGameObject. It then appends to the prefab's
 * ApplyEffectOnEvent components a poison Damage description followed by a PoisonAmplify
 * description. The sabre configures only the first such component it finds, with a fixed amplify
 * of 5, while the drops configure all of them from the imprint's values.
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
using CodeBase.View.Components.BossStuff;
using Gameplay;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.Extencions;
using Mechanics;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class FirstHeroPoison
    {
        public static void AddTo(EffectRepository repo)
        {
            // The 55 EffectValue becomes the Damage value, applied over a 400 area together with
            // the fixed amplify.
            repo.AddImprint(EffectTypeId.FirstHeroPoisonSabre, new EffectImprint(EffectKind.PoisonDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Poison,
                EffectValue = 55,
                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    // Raised 0.25 above the nearest floor point under the hero.
                    var effect = Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonFountain/PoisonFountain_TwoHit"),
                        Assets.CodeBase.Common.Game.Hero.Bottom.NearestFloorPosition().AddY(0.25f), Quaternion.identity);

                    var producerEntity = self.Producer.AttachedEntity();

                    effect.AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                    ApplyEffectOnEvent producer = effect.GetComponentInChildren<ApplyEffectOnEvent>();

                    // If the prefab has no ApplyEffectOnEvent, it spawns with nothing applied and
                    // the effect still counts as processed.
                    if (producer == null) return self.EffectId.AsProcessed().AsList();

                    // Both descriptions are appended, so any effects already on the prefab's
                    // component stay, and Damage is listed before PoisonAmplify.
                    producer

                        .Do(x => x.SetProducer(self.Producer))

                        .Do(x => x.Effects.Add(EffectDescription
                            .FromId(EffectTypeId.Damage)
                            .With(e => e.Effect.Value = self.EffectValue)
                            .With(e => e.Effect.Element = Element.Poison)
                            .With(e => e.Effect.Aoe = 400f)))

                        .Do(x => x.Effects.Add(EffectDescription
                            .FromId(EffectTypeId.PoisonAmplify)
                            .With(e => e.Effect.Value = 5f)
                            .With(e => e.Effect.ValueAmplification = 5f)
                            .With(e => e.Effect.Aoe = 400f)));

                    return self.EffectId.AsProcessed().AsList();
                }

            });

            // EffectValue 14 is the damage per hit, and SecondaryValue 2 is used for both the
            // amplify value and its amplification.
            repo.AddImprint(EffectTypeId.FirstHeroPoisonDrops, new EffectImprint(EffectKind.PoisonDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Poison,
                EffectValue = 14,
                SecondaryValue = 2,

                AffectingWithoutTarget = true,

                PrerequisitesSatisfied = (self, _, _, _) =>
                    self.isInitiator,

                Affect = (self, _, _, _) =>
                {
                    var producerEntity = self.Producer.AttachedEntity();

                    var effect = Injected.Instantiate(ResourceManager.Get<GameObject>("Visuals/Fx/PoisonDrop/PoisonDrop_Wave"),
                        Assets.CodeBase.Common.Game.Hero.Bottom.NearestFloorPosition(), Quaternion.identity);

                    effect.AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // Passing true includes inactive children, so parts of the wave that activate
                    // later are configured too; an empty result leaves the spawned wave without
                    // effects.
                    var producers = effect.GetComponentsInChildren<ApplyEffectOnEvent>(true);
                    foreach (var producer in producers)
                    {
                        // Each component gets Damage with a 60 area and PoisonAmplify with a 30
                        // area, both taken from this imprint's values rather than constants.
                        producer
                            .Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effects.Add(EffectDescription
                                .FromId(EffectTypeId.Damage)
                                .With(e => e.Effect.Value = self.EffectValue)
                                .With(e => e.Effect.Element = Element.Poison)
                                .With(e => e.Effect.Aoe = 60)))

                            .Do(x => x.Effects.Add(EffectDescription
                                .FromId(EffectTypeId.PoisonAmplify)
                                .With(e => e.Effect.Value = self.SecondaryValue)
                                .With(e => e.Effect.ValueAmplification = self.SecondaryValue)
                                .With(e => e.Effect.Aoe = 30)));
                    }

                    return self.EffectId.AsProcessed().AsList();
                }
            });
        }
    }
}
