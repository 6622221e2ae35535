/*
 * Reacts when a rolled value is added to an elemental resistance artifact entity. It flags that
 * artifact's existing effects as unapplied and creates resistance effects scaled by the roll. It
 * then sets the durability step and copies the roll onto the artifact behaviour.
 */
using System.Collections.Generic;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems {
  public class ApplyElementalResistanceRolledValueSystem : ReactiveSystem<BossEntity> {
    private readonly EffectContext _effects;
    private readonly LazyResolve<ArtifactService> _artifactService;

    public ApplyElementalResistanceRolledValueSystem(BossContext boss, EffectContext effects,
        LazyResolve<ArtifactService> artifactService) : base(boss) {
      _artifactService = artifactService;
      _effects = effects;
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) {
      return context.CreateCollector(BossMatcher.RolledValue.Added());
    }

    protected override bool Filter(BossEntity entity) {
      return entity.isElementResistanceArtifact && entity.hasArtifactId && entity.hasRolledValue;
    }

    protected override void Execute(List<BossEntity> entities) {
      foreach (BossEntity entity in entities) {
        // Flagging runs before creation, so the lookup catches only effects from earlier rolls.
        foreach (EffectEntity effect in _effects.GetEntitiesWithArtifactLink(entity.ArtifactId)) {
          effect.isUnapplied = true;
        }
        _artifactService.Value.CreateResistanceEffects(ResistByRolledValue(entity.RolledValue), entity.ArtifactId);
        entity.ReplaceArtifactDurabilityStep(DurabilityStepByRolledValue(entity.RolledValue));
        FirstHeroArtifactBehaviour artifact = _artifactService.Value.GetArtifact(entity.FirstHeroArtifact);
        if (artifact) {
          artifact.RolledValue = entity.RolledValue;
        }
      }
    }

    /// <summary>
    /// The step is doubled below 5 and tripled again at 1: roll 4 gives 16 * 2 = 32, roll 1 gives
    /// 19 * 2 * 3 = 114, and roll 5 gives 15.
    /// </summary>
    private float DurabilityStepByRolledValue(float rolledValue) {
      float durabilityStep = 20 - rolledValue;
      if (rolledValue < 5) {
        durabilityStep *= 2;
      }

      if (rolledValue == 1) {
        durabilityStep *= 3;
      }

      return durabilityStep;
    }

    /// <summary>
    /// The result is linear in the roll; with an EffectValueChange of 2, roll 10 gives 20.
    /// </summary>
    private float ResistByRolledValue(float rolledValue) {
      return rolledValue * _artifactService.Value.ConfigFor(FirstHeroArtifactId.ElementResistance).EffectValueChange;
    }
  }
}
