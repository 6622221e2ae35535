/*
 * Each frame, sets every cursor entity's renderer color to transparent when the
 * combat-cursor-hidden flag is on, and to opaque white otherwise.
 */
using Assets.CodeBase.Common;
using Entitas;

namespace CodeBase.Gameplay.Skills
{
  public class CursorVisibilitySystem : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _cursors;

    public CursorVisibilitySystem(GameContext game)
    {
      _cursors = game.GetGroup(GameMatcher.AllOf(GameMatcher.Cursor));
    }

    public void Execute()
    {
      foreach (GameEntity cursor in _cursors)
      {
        cursor.Cursor.Renderer.color = cursor.isCombatCursorHidden
          ? Colors.Transparent
          : UnityEngine.Color.white;
      }
    }
  }
}
