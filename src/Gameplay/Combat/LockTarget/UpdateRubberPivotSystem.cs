/*
 * Each frame, sets the pivot of every RubberMode to its entity's PivotScreenPosition, the value
 * kept current by UpdateScreenPivotPositionSystem.
 */
using Entitas;
using UnityEngine;

namespace Gameplay.Combat.LockTarget
{
  public class UpdateRubberPivotSystem : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _pivots;

    public UpdateRubberPivotSystem(GameContext game)
    {
      _pivots = game.GetGroup(GameMatcher.AllOf(GameMatcher.RubberMode, GameMatcher.PivotScreenPosition));
    }

    public void Execute()
    {
      foreach (GameEntity entity in _pivots)
      {
        Infrastructure.InputService.RubberStickCursorMode rubberStickCursorMode = entity.RubberMode;

        // The component can hold null, so such entities are logged and skipped instead of
        // throwing.
        if (rubberStickCursorMode == null)
        {
          Debug.LogError($"rubber is null {entity}");
          continue;
        }
        
        rubberStickCursorMode.SetPivot(entity.PivotScreenPosition);
      }
    }
  }
}
