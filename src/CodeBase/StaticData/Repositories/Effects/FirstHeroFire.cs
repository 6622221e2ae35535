/*
 * Registers five fire attacks in an EffectRepository. Each attack is an imprint whose Affect
 * delegate spawns a prefab into the scene instead of hitting a target directly. Every imprint acts
 * only when its effect is the initiator. It loads its prefab through ResourceManager and places it
 * either under the hero or at the effect's world position. It then links the new object to the
 * producing monster through a BossDependantGameObject. Four prefabs carry an ApplyEffectOnEvent
 * whose effect list is filled here, so the actual hit lands later when that component fires; fire
 * rain configures a Spawner instead.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.Services.Interfaces;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay;
using CodeBase.View.Components.BossStuff;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Mechanics;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
    public class FirstHeroFire
    {
        /// <summary>
        /// Stateless static entry point: each call adds the same five imprints, keyed by
        /// EffectTypeId, to the given repository.
        /// </summary>
        public static void AddTo(EffectRepository repo)
        {
            // The stun has no target of its own (AffectingWithoutTarget, targeting set
            // externally). The isInitiator prerequisite means only the initiating instance reaches
            // Affect and spawns the prefab.
            repo.AddImprint(EffectTypeId.FirstHeroFireStun, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 22,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    GameObject fireEffect = ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FireStun");
                    // The spawn point is the floor under the hero's feet, not the effect's own
                    // position, so the stun lands where the player stands when it is cast.
                    GameObject instance = fireEffect.Instantiate(Game.Hero.Bottom.NearestFloorPosition(), Quaternion.identity);

                    // If AttachedEntity gives null, the ?. leaves Parent null. A GameMonster that
                    // is not a MinionController also yields null through the as cast.
                    GameEntity producerEntity = self.Producer.AttachedEntity();
                    
                    instance
                        .AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);
                    
                    // If the prefab has no ApplyEffectOnEvent in its children, the ?. skips the
                    // whole Do chain, so neither producer nor effects are set. Otherwise the
                    // producer is set first, then two effects are queued. The first is player-only
                    // fire damage copying self.EffectValue (22 on the imprint) with Aoe 150. The
                    // second is a stun of value 4 with the same Aoe.
                    ApplyEffectOnEvent effectOnEvent =
                        instance.GetComponentInChildren<ApplyEffectOnEvent>()
                            ?.Do(x => x.SetProducer(self.Producer))
                                    .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.DamagePlayerOnly).With(e => e.Effect.Value = self.EffectValue).With(e => e.Effect.Element = Element.Fire).With(e => e.Effect.Aoe = 150)))
                             .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.StunStatus).With(e => e.Effect.Value = 4).With(e => e.Effect.Aoe = 150)));
                    
                    
                     // Reports only this effect's id as processed, as a one-item list; the damage
                     // itself is left to ApplyEffectOnEvent.
                     return self.EffectId.AsProcessed().AsList();
                }
            });
                    
            // Lava crack follows the stun's pattern with higher damage (80), a wider Aoe (400) and
            // a burn rider instead of a stun.
            repo.AddImprint(EffectTypeId.FirstHeroLavaCrack, new EffectImprint(EffectKind.FireDamage)
            {
                Category = EffectCategory.Negative,
                Targeting = EffectTargeting.SetsExternally,
                Element = Element.Fire,
                EffectValue = 80,
                AffectingWithoutTarget = true,
                PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                Affect = (self, affections, initiator, initiatorAffections) =>
                {
                    GameObject fireEffect = ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_LavaCrack");
                    // Placed at self.WorldPosition unchanged, with no floor snapping, unlike the
                    // other four spawns.
                    GameObject instance = fireEffect.Instantiate(self.WorldPosition, Quaternion.identity);
                    
                    GameEntity producerEntity = self.Producer.AttachedEntity();

                    instance
                        .AddComponent<BossDependantGameObject>()
                        .With(x => x.Parent = producerEntity?.GameMonster as MinionController);
                    
                    // The BurnAmplify rider carries Value 5 and ValueAmplification 4 over the same
                    // 400 Aoe as the damage.
                    ApplyEffectOnEvent effectOnEvent =
                        instance.GetComponentInChildren<ApplyEffectOnEvent>()
                            ?.Do(x => x.SetProducer(self.Producer))
                            .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.DamagePlayerOnly).With(e => e.Effect.Value = self.EffectValue).With(e => e.Effect.Element = Element.Fire).With(e => e.Effect.Aoe = 400)))
                            .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.BurnAmplify).With(e => e.Effect.Value = 5).With(e => e.Effect.ValueAmplification = 4).With(e => e.Effect.Aoe = 400)));
            
                    return self.EffectId.AsProcessed().AsList();
                }
            });
            
            
            // Fire rain hands its EffectValue to a spawner as a count rather than using it as
            // damage.
            repo.AddImprint(EffectTypeId.FirstHeroFireRain, new EffectImprint(EffectKind.FireDamage)
           {
               Category = EffectCategory.Negative,
               Targeting = EffectTargeting.SetsExternally,
               Element = Element.Fire,
               EffectValue = 19,
               AffectingWithoutTarget = true,
               PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
               Affect = (self, affections, initiator, initiatorAffections) =>
               {
                   GameEntity producerEntity = self.Producer.AttachedEntity();

                   // The Spawner is found among the instantiated prefab's children, and the
                   // following calls go through that Spawner reference rather than through the
                   // root object.
                   Spawner instance =
                       ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FireRainSpawner")
                           .Instantiate(self.WorldPosition.NearestFloorPosition(), Quaternion.identity)
                           .GetComponentInChildren<Spawner>();

                   instance
                           .AddComponent<BossDependantGameObject>()
                           .With(x => x.Parent = producerEntity?.GameMonster as MinionController);
                   
                   // Gives the spawner the same producer the other attacks pass to
                   // ApplyEffectOnEvent.
                   instance.SetProducer(self.Producer);
                   // EffectValue becomes the spawn cap: 19 gives MaxCount 19, and the int cast
                   // drops any fractional part (19.9 would also give 19).
                   instance.MaxCount = (int)self.EffectValue;
               
                       return self.EffectId.AsProcessed().AsList();
               }
           });
            // The hammer deals 100 as DamageAmplifiedByBurn with Aoe 300 and no status rider. It
            // is placed under the hero, like the stun.
            repo.AddImprint(EffectTypeId.FirstHeroFireHammer, new EffectImprint(EffectKind.FireDamage)
             {
                 Category = EffectCategory.Negative,
                 Targeting = EffectTargeting.SetsExternally,
                 Element = Element.Fire,
                 EffectValue = 100,
                 AffectingWithoutTarget = true,
                 PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                 Affect = (self, affections, initiator, initiatorAffections) =>
                 {
                     GameObject job = ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/HammerFall/HammerFall");
                     GameObject instance = job.Instantiate(Game.Hero.Bottom.NearestFloorPosition(), Quaternion.identity);

                     GameEntity producerEntity = self.Producer.AttachedEntity();

                     instance
                         .AddComponent<BossDependantGameObject>()
                         .With(x => x.Parent = producerEntity?.GameMonster as MinionController);

                     // Only one effect is queued here; as above, the ?. skips it when the prefab
                     // has no ApplyEffectOnEvent.
                     ApplyEffectOnEvent effectOnEvent = instance.GetComponentInChildren<ApplyEffectOnEvent>()
                         ?.Do(x => x.SetProducer(self.Producer))
                         .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.DamageAmplifiedByBurn).With(e => e.Effect.Value = self.EffectValue).With(e => e.Effect.Element = Element.Fire).With(e => e.Effect.Aoe = 300)));
            
                     return self.EffectId.AsProcessed().AsList();
                 }
            });
            // The fire wave uses 100 damage with Aoe 300 and swaps the stun for a BurnAmplify
            // rider.
            repo.AddImprint(EffectTypeId.FirstHeroFireWave, new EffectImprint(EffectKind.FireDamage)
             {
                 Category = EffectCategory.Negative,
                 Targeting = EffectTargeting.SetsExternally,
                 Element = Element.Fire,
                 EffectValue = 100,
                 AffectingWithoutTarget = true,
                 PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
                 Affect = (self, affections, initiator, initiatorAffections) =>
                 {
                     // Reuses the FH_FireStun prefab, so stun and wave look alike and differ only
                     // in placement and queued effects.
                     GameObject fireEffect = ResourceManager.Get<GameObject>("Gameplay/Enemies/PlaceOfOrigin/FirstHero/spells/fire/FH_FireStun");
                     // Unlike the stun, the wave lands at the effect's own position snapped to the
                     // floor, not under the hero.
                     GameObject instance = fireEffect.Instantiate(self.WorldPosition.NearestFloorPosition(), Quaternion.identity);
                     GameEntity producerEntity = self.Producer.AttachedEntity();
                    
                     instance
                         .AddComponent<BossDependantGameObject>()
                         .With(x => x.Parent = producerEntity?.GameMonster as MinionController);
                    
                     // Both queued effects share Aoe 300. The damage copies self.EffectValue,
                     // while the burn rider uses fixed numbers (Value 6, ValueAmplification 6).
                     ApplyEffectOnEvent effectOnEvent =
                         instance.GetComponentInChildren<ApplyEffectOnEvent>()
                             ?.Do(x => x.SetProducer(self.Producer))
                             .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.DamagePlayerOnly).With(e => e.Effect.Value = self.EffectValue).With(e => e.Effect.Element = Element.Fire).With(e => e.Effect.Aoe = 300)))
                             .Do(x => x.Effects.Add(EffectDescription.FromId(EffectTypeId.BurnAmplify).With(e => e.Effect.Value = 6).With(e => e.Effect.ValueAmplification = 6).With(e => e.Effect.Aoe = 300)));
                    
                     // Same result shape as every other imprint: a single processed id.
                     return self.EffectId.AsProcessed().AsList();
                 }
            });
            
        }
        
    }
}
