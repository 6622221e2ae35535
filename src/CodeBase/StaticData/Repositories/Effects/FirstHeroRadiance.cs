/*
 * Registers four radiance effect imprints in the repository. The first is a spike wave that spawns
 * a visual object and arms it with a follow-up damage effect. The other three form a buildup
 * chain: the gainer feeds a buildup status, and the full-buildup effect traps the player's cursor
 * and records damage. Each Affect lambda runs only when the effect entity is the initiator. Every
 * path through them returns the effect's own id marked as processed.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay;
using CodeBase.View.Components.BossStuff;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Common;
using StaticData.Repositories.Effects.EffectBuilding;
using UnityEngine;

namespace CodeBase.StaticData.Repositories.Effects
{
  public class FirstHeroRadiance
  {
    public static void AddTo(EffectRepository repo)
    {
      // The spike wave needs no target when it is created and spawns its spikes at the floor
      // position nearest to the effect's world position.
      repo.AddImprint(EffectTypeId.FirstHeroRadianceSpikeWave, new EffectImprint(EffectKind.RadianceDamage)
      {
        Category = EffectCategory.Negative,
        Targeting = Mechanics.EffectTargeting.SetsExternally,
        Element = Mechanics.Element.Radiance,
        EffectValue = 400f,
        AffectingWithoutTarget = true,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
                GameObject obj = Injected.Instantiate(
                    ResourceManager.Get<GameObject>("Visuals/Fx/RadianceSpikes/RadianceSpikes"), self.WorldPosition.NearestFloorPosition(),
                    Quaternion.identity);

                GameEntity producerEntity = self.Producer.AttachedEntity();

                // Links the spawned spikes to the producing minion. Parent ends up null when the
                // producer has no attached entity or its GameMonster is not a MinionController.
                obj.AddComponent<BossDependantGameObject>().With(x =>
                {
                    x.Parent = producerEntity?.GameMonster as MinionController;
                });

                ApplyEffectOnEvent applyEffectOnEvent = obj.GetComponentInChildren<ApplyEffectOnEvent>();

                // If the prefab has no ApplyEffectOnEvent, the spikes are only visual, and the
                // wave still counts as processed.
                if (applyEffectOnEvent == null)
                    return self.EffectId.AsProcessed().AsList();

                // The child component is credited to the wave's producer and carries
                // DamageAmplifiedByRadiance, using the wave's EffectValue (400 by default) with a
                // 400 Aoe.
                applyEffectOnEvent
                .Do(x => x.SetProducer(self.Producer))
                .Do(x => x.Effects.Add(
                    EffectDescription
                    .FromId(EffectTypeId.DamageAmplifiedByRadiance)
                    .With(e => e.Effect.Value = self.EffectValue)
                    .With(e => e.Effect.Element = Mechanics.Element.Radiance)
                    .With(e => e.Effect.Aoe = 400)));
                return self.EffectId.AsProcessed().AsList();
            }
        });

      // This is the buildup status the gainer below accumulates into, tagged as negative radiance.
      repo.AddImprint(EffectTypeId.FirstHeroRadianceZonesStatusBuildup,
        StatusBuilder.EmptyBuildupStatus().With(x => x.Category = EffectCategory.Negative).With(x => x.Element = Mechanics.Element.Radiance));

      // The gainer points at the buildup status above and passes FullBuildup as its effect list to
      // StatusBuilder.StatusBuildupGainer; its own EffectValue is 2.
      repo.AddImprint(EffectTypeId.FirstHeroRadianceZonesGainer,
        StatusBuilder.StatusBuildupGainer(EffectTypeId.FirstHeroRadianceZonesStatusBuildup,
          EffectParams.FromIdAsList(EffectTypeId.FirstHeroRadianceZonesFullBuildup), 100f, 1f, -1f, 1f, 1f)
        .With(x => x.Category = EffectCategory.Negative).With(x => x.Element = Mechanics.Element.Radiance)
        .With(x => x.EffectValue = 2f));

      repo.AddImprint(EffectTypeId.FirstHeroRadianceZonesFullBuildup, new EffectImprint(EffectKind.CursorTrap)
      {
        Targeting = Mechanics.EffectTargeting.SetsExternally,
        EffectValue = 1,
        Category = EffectCategory.Negative,
        Element = Mechanics.Element.Radiance,
        PrerequisitesSatisfied = (self, affections, initiator, initiatorAffections) => self.isInitiator,
        Affect = (self, affections, initiator, initiatorAffections) =>
        {
          // Only an unstunned player is trapped. Any other target, or a stunned player, still
          // consumes the effect with no result.
          if(self.Target == Player.Get && self.Target.State.IsStunned == false)
          {
            CreateEffectEntity.AsEffect(EffectDescription.FromId(EffectTypeId.CursorTrapEffectRadiance), self.Producer, self.Target, true);
                        // Alongside the trap, this records an affection of 66 damage flagged as
                        // effect damage, using the effect's element if set and otherwise Radiance.
                        CreateAffectionEntity.AsAffectionOf(self)
                            .AddProducer(self.Producer)
                            .AddTarget(self.Target)
                            .AddDamageDealt(66)
                            .ReplaceElement(self.hasElement ? self.Element : Mechanics.Element.Radiance)
                            .isEffectDamage = true;
                    }
          return self.EffectId.AsProcessed().AsList();
        }
      });
    }
  }
}
