/*
 * When DefendingFromTarget is set on an entity, this attaches the cursor mode injected under the
 * DefendFromTarget id as its RubberDefenceMode. UpdateRubberDefencePivotSystem then feeds that
 * mode each frame.
 */
using System.Collections.Generic;
using Entitas;
using Infrastructure.InputService;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
  public class SwitchDefenceRubberModeOnTargetDefenceSystem : ReactiveSystem<GameEntity>
  {
    private readonly RubberStickCursorMode _focusLockTargetMode;

    public SwitchDefenceRubberModeOnTargetDefenceSystem(GameContext game, 
      [Inject(Id = "DefendFromTarget")] RubberStickCursorMode focusLockTargetMode) : base(game)
    {
      _focusLockTargetMode = focusLockTargetMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.DefendingFromTarget.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
      return entity.isDefendingFromTarget;
    }

    protected override void Execute(List<GameEntity> targets)
    {
      foreach (GameEntity entity in targets)
      {
        // Replace works whether or not the entity already has a defence mode.
        entity.ReplaceRubberDefenceMode(_focusLockTargetMode);
      }
    }
  }
}
