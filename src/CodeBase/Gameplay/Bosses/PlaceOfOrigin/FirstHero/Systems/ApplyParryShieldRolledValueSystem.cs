/*
 * Reacts when a rolled value is added to an auto-parry artifact entity. It rewrites the value of
 * each effect already linked to the artifact with a parry chance scaled by the roll. It then sets
 * the durability step and copies the roll onto the artifact behaviour. Unlike the resistance
 * system, it updates effects in place and creates none, so an artifact with no linked effects gets
 * no chance change here.
 */
using System.Collections.Generic;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems {
  public class ApplyParryShieldRolledValueSystem : ReactiveSystem<BossEntity> {
    private readonly EffectContext _effects;
    private readonly LazyResolve<ArtifactService> _artifactService;

    public ApplyParryShieldRolledValueSystem(BossContext boss, EffectContext effects,
        LazyResolve<ArtifactService> artifactService) : base(boss) {
      _artifactService = artifactService;
      _effects = effects;
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
      return context.CreateCollector(BossMatcher.RolledValue.Added());
    }

    protected override bool Filter(BossEntity entity) {
      return entity.isAutoParryArtifact && entity.hasArtifactId && entity.hasRolledValue;
    }

    protected override void Execute(List<BossEntity> entities) {
      foreach (BossEntity entity in entities) {
        foreach (EffectEntity effect in _effects.GetEntitiesWithArtifactLink(entity.ArtifactId)) {
          effect.ReplaceEffectValue(ParryChanceByRolledValue(entity.RolledValue));
        }
        entity.ReplaceArtifactDurabilityStep(DurabilityStepByRolledValue(entity.RolledValue));
        FirstHeroArtifactBehaviour artifact = _artifactService.Value.GetArtifact(entity.FirstHeroArtifact);
        if (artifact) {
          artifact.RolledValue = entity.RolledValue;
        }
      }
    }

    /// <summary>
    /// The step is doubled below 5, but roll 1 overrides it to 50: roll 4 gives 32, and roll 1
    /// gives 50 rather than 38.
    /// </summary>
    private float DurabilityStepByRolledValue(float rolledValue) {
      float durabilityStep = 20 - rolledValue;
      if (rolledValue < 5) {
        durabilityStep *= 2;
      }

      if (rolledValue == 1) {
        durabilityStep = 50;
      }

      return durabilityStep;
    }

    /// <summary>
    /// For example, an EffectValueChange of 0.05 and roll 10 give 0.5.
    /// </summary>
    private float ParryChanceByRolledValue(float rolledValue) {
      return rolledValue * _artifactService.Value.ConfigFor(FirstHeroArtifactId.ParryShield).EffectValueChange;
    }
  }
}
