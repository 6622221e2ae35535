/*
 * Registers two blood-element effect imprints in the effect repository. When processed by the
 * initiating instance, each one spawns a prefab and passes the effect's producer and value to a
 * damage component inside that prefab. The flies explosion snaps to the floor and sets up one
 * player-only damage effect. The cut spawns at the raw position and adds player-only damage plus a
 * bleed amplify, both with area 400. Both give the spawned object a BossDependantGameObject whose
 * Parent is the producer's MinionController, then report their own id as processed.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common.Logging;
using Assets.CodeBase.Common.Quantities;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.EntityIds.Consts;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay;
using CodeBase.View.Components.BossStuff;
using Gameplay.BehaviourModules.Objects;
using Gameplay.Components;
using Gameplay.Damaging.Config;
using Gameplay.EffectProcessing;
using Gameplay.HeroResource;
using Gameplay.Levels;
using Gameplay.Models.Enemies.Damaging;
using Gameplay.PickupObjects;
using Gameplay.Spawning;
using Sirenix.Utilities;
using StaticData.HeroHealth;
using UnityEngine;
using Element = Mechanics.Element;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class FirstHeroBlood
    {
        public static void AddTo(Assets.CodeBase.StaticData.Repositories.EffectRepository repo)
        {
            // PrerequisitesSatisfied passes only when self.isInitiator is true, so only the
            // initiating instance spawns a bomb. EffectValue 300 is the default damage that Affect
            // forwards to the wave.
            repo.AddImprint(EffectTypeId.FirstHeroBloodFliesExplosion, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Element.Blood,
                EffectValue = 300,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (
                    (self, affections, initiator, initiatorAffections) => self.isInitiator
                ),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // The spawn point is snapped to the nearest floor position rather than the
                    // effect's raw world position.
                    GameObject bomb = Assets.CodeBase.Infrastructure.Injected.Instantiate(Assets.CodeBase.Common.ResourceManager.Get<GameObject>("Visuals/Fx/FliesBloodBomb/FliesBloodBomb"),
                        self.WorldPosition.NearestFloorPosition(), Quaternion.identity);

                    // producerEntity may be null, leaving Parent null. The `as` cast also gives
                    // null when GameMonster is not a MinionController.
                    GameEntity producerEntity = self.Producer.AttachedEntity();

                    bomb.AddComponent<BossDependantGameObject>().With(
                        x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // Passing true makes the search include inactive children, so a wave that is
                    // disabled in the prefab is still found.
                    ExplosionDamagingWave exp =
                        bomb.GetComponentInChildren<ExplosionDamagingWave>(true);

                    // If the prefab has no wave, the bomb is still spawned but this code
                    // configures no damage on it.
                    if (exp != null)
                        exp.Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effect = EffectDescription.FromId(EffectTypeId.DamagePlayerOnly)
                                .With(e =>
                                {
                                    // The damage equals this instance's EffectValue, which is 300
                                    // unless it was changed. The element is forced to Blood on the
                                    // next step.
                                    e.Effect.Value = self.EffectValue;
                                }).With(e =>
                                {
                                    e.Effect.Element = Element.Blood;
                                }));

                    // Reports this effect's own id as processed, in a one-item list.
                    return self.EffectId
                        .AsProcessed().AsList();
                }
            });
            repo.AddImprint(EffectTypeId.FirstHeroBloodCut, new EffectImprint(EffectKind.BloodDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = Mechanics.EffectTargeting.SetsExternally,
                Element = Element.Blood,
                EffectValue = 300,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (
                    (self, affections, initiator, initiatorAffections) => self.isInitiator
                ),
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    // Unlike the flies bomb, the cut spawns at self.WorldPosition with no floor
                    // snapping.
                    GameObject cut = Assets.CodeBase.Infrastructure.Injected.Instantiate(Assets.CodeBase.Common.ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/BloodCut/FirstHeroBloodCut"),
                        self.WorldPosition, Quaternion.identity);

                    GameEntity producerEntity = self.Producer.AttachedEntity();

                    cut.AddComponent<BossDependantGameObject>().With(
                        x => x.Parent = producerEntity?.GameMonster as MinionController);

                    // This call passes no includeInactive argument, so an ApplyEffectOnEvent on an
                    // inactive child is not found and nothing is configured.
                    ApplyEffectOnEvent exp =
                        cut.GetComponentInChildren<ApplyEffectOnEvent>();

                    if (exp != null)
                        exp.Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.DamagePlayerOnly)
                                .With(e =>
                                {
                                    e.Effect.Value = self.EffectValue;
                                }).With(e =>
                                {
                                    e.Effect.Element = Element.Blood;
                                }).With(e =>
                                {
                                    // Both added effects use area 400. The damage amount comes
                                    // from self.EffectValue, which defaults to 300.
                                    e.Effect.Aoe = 400;
                                })))
                            .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.BleedAmplify)
                                .With(e =>
                                {
                                    // Value and ValueAmplification are fixed at 13 and do not
                                    // depend on self.EffectValue.
                                    e.Effect.Value = 13;
                                }).With(e =>
                                {
                                    e.Effect.ValueAmplification = 13;
                                
                                }).With(e =>
                                {
                                    e.Effect.Aoe = 400;
                                })));

                    return self.EffectId
                        .AsProcessed().AsList();
                }
            });


        }
       
    }
}
