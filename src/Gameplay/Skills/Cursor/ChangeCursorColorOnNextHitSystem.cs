/*
 * On every execute, tints each visible cursor (one with Cursor and without CombatCursorHidden) a
 * fixed yellow while any NextHitModifier affection exists. Otherwise it writes back the cursor's
 * current color, which leaves it unchanged; this system never restores an earlier color.
 */
using Entitas;
using UnityEngine;

namespace Gameplay.Skills.Cursor
{
  public class ChangeCursorColorOnNextHitSystem : IExecuteSystem
  {
    /// <summary>
    /// RGB 0.9, 0.8, 0.3 with the default alpha of 1.
    /// </summary>
    private static readonly Color NextHitColor = new(0.9f, 0.8f, 0.3f);
    private readonly IGroup<AffectionEntity> _nextHitEffects;
    private readonly IGroup<GameEntity> _cursors;

    public ChangeCursorColorOnNextHitSystem(GameContext game, AffectionContext affections)
    {
      _cursors =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.Cursor).NoneOf(GameMatcher.CombatCursorHidden));
      _nextHitEffects = affections.GetGroup(AffectionMatcher.NextHitModifier);
    }

    public void Execute()
    {
      foreach (var cursor in _cursors)
      {
        cursor.Cursor.Renderer.color =
          _nextHitEffects.count > 0 ? NextHitColor : cursor.Cursor.Renderer.color;
      }
    }
  }
}
