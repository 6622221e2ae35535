/*
 * Each frame, pushes every defended entity's DefencePivotScreenPosition into the pivot of its
 * RubberDefenceMode. The pivot takes whatever value UpdateScreenDefencePivotPositionSystem last
 * wrote.
 */
using Entitas;
using Infrastructure.InputService;

namespace Gameplay.Combat.LockTarget
{
  public class UpdateRubberDefencePivotSystem : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _pivots;

    public UpdateRubberDefencePivotSystem(GameContext game)
    {
      _pivots = game
        .GetGroup(GameMatcher.AllOf(GameMatcher.RubberDefenceMode, GameMatcher.DefencePivotScreenPosition));
    }

    public void Execute()
    {
      foreach (GameEntity entity in _pivots) 
        entity.RubberDefenceMode.SetPivot(entity.DefencePivotScreenPosition);
    }
  }
}
