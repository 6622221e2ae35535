/*
 * When an entity becomes locked on, this attaches the cursor mode injected under the FocusTarget
 * id as its RubberMode, which UpdateRubberPivotSystem then points at the entity's screen pivot.
 */
using System.Collections.Generic;
using Entitas;
using Infrastructure.InputService;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
  public class SwitchRubberModeOnTargetLockSystem : ReactiveSystem<GameEntity>
  {
    private readonly RubberStickCursorMode _focusLockTargetMode;

    public SwitchRubberModeOnTargetLockSystem(GameContext game, 
      [Inject(Id = "FocusTarget")] RubberStickCursorMode focusLockTargetMode) : base(game)
    {
      _focusLockTargetMode = focusLockTargetMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.LockedOnTarget.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
      return entity.isLockedOnTarget;
    }

    protected override void Execute(List<GameEntity> targets)
    {
      foreach (GameEntity entity in targets)
      {
        // Replace adds the component, or overwrites a mode the entity still holds from before.
        entity.ReplaceRubberMode(_focusLockTargetMode);
      }
    }
  }
}
