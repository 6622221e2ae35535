/*
 * While a tutorial progress entity marked StackingBleed exists, sums the bleed stacks on targets
 * other than the hero. After Limit (7) stacks, it ends that stage and starts the block tutorial
 * scenario. _previousStackCount is a single baseline shared by all bleed effects.
 */
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Infrastructure.Systems;
using CodeBase.View.Controllers.Hero;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.Systems {
  public class WatchBleedStacksSystem : BufferedExecuteSystem<TutorialEntity> {
    private readonly HeroController _hero;

    private const int Limit = 7;
    
    private readonly IGroup<EffectEntity> _bleeds;
    private readonly IGroup<TutorialEntity> _progresses;

    private int _previousStackCount;
    private int _totalStackCount;

    public WatchBleedStacksSystem(
      EffectContext effectContext, TutorialContext tutorial,
      HeroController hero
    ) {
      _hero = hero;
      _progresses = tutorial.GetGroup(TutorialMatcher
        .AllOf(
          TutorialMatcher.TutorialProgress,
          TutorialMatcher.StackingBleed
        ));
      
      _bleeds = effectContext.GetGroup(EffectMatcher
        .AllOf(
          EffectMatcher.EffectId,
          EffectMatcher.EffectValue,
          EffectMatcher.Kind,
          EffectMatcher.Target,
          EffectMatcher.AppliedEffect
        ));
    }
    
    public override void Execute() {
      foreach (TutorialEntity tutorialEntity in _progresses.GetEntities(Buffer)) {
        if (_bleeds.count == 0) {
          // With no bleed active, the baseline resets, so the next bleed counts in full.
          _previousStackCount = 0;
        }
        
        foreach (EffectEntity bleed in _bleeds) {
          // Bleeds of another kind, and any effect on the hero itself, add nothing.
          if (bleed.Kind != EffectKind.BloodDot || bleed.Target == _hero.Affectable) {
            continue;
          }
          
          int currentStackCount = (int) bleed.EffectValue;

          // Only increases count: values of 3, 5, 2 and 4 add 3, 2, 0 and 2, reaching 7.
          if (currentStackCount > _previousStackCount) {
            _totalStackCount += currentStackCount - _previousStackCount;
          }
          
          _previousStackCount = currentStackCount;

          int remainingStacks = Limit - _totalStackCount;

          if (remainingStacks <= 0) {
            // Clearing isStackingBleed takes the entity out of the AllOf group, so this check
            // stops for it.
            tutorialEntity.AddBlocksMade(0)
              .isStackingBleed = false;
            
            CreateTutorialEntity.Empty()
              .AddScenarioId(DialogScenarioId.CombatBlockTutorial);
            break;
          }
        }
      }
    }
  }
}
