/*
 * Reacts when a rolled value is added to a crystal sword artifact entity. It turns the roll into
 * the entity's durability step and copies the roll onto the artifact behaviour that the service
 * returns for it.
 */
using System.Collections.Generic;
using Entitas;
using Infrastructure.Injection;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems {
  public class ApplyCrystalSwordRolledValueSystem : ReactiveSystem<BossEntity> {
    private readonly LazyResolve<ArtifactService> _artifactService;

    public ApplyCrystalSwordRolledValueSystem(BossContext boss,
        LazyResolve<ArtifactService> artifactService) : base(boss) {
      _artifactService = artifactService;
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
      return context.CreateCollector(BossMatcher.RolledValue.Added());
    }

    protected override bool Filter(BossEntity entity) {
      return entity.isCrystalSwordArtifact && entity.hasArtifactId && entity.hasRolledValue;
    }

    protected override void Execute(List<BossEntity> entities) {
      foreach (BossEntity entity in entities) {
        entity.ReplaceArtifactDurabilityStep(DurabilityStepByRolledValue(entity.RolledValue));
        FirstHeroArtifactBehaviour artifact = _artifactService.Value.GetArtifact(entity.FirstHeroArtifact);
        // Skipped when the service returns no artifact.
        if (artifact) {
          artifact.RolledValue = entity.RolledValue;
        }
      }
    }

    /// <summary>
    /// Lower rolls give larger steps: roll 10 gives 10 and roll 20 gives 0, while roll 1 is doubled
    /// to (20 - 1) * 2 = 38.
    /// </summary>
    private float DurabilityStepByRolledValue(float rolledValue) {
      float durabilityStep = 20 - rolledValue;
      if (rolledValue == 1) {
        durabilityStep *= 2;
      }
      return durabilityStep;
    }
  }
}
