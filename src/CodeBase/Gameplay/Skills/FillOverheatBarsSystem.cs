/*
 * Shows the heat of active overheating spells on every overheat bar. A bar is hidden when no skill
 * matches or when a skill's level is zero or below. Otherwise it is shown with the level, as a
 * fraction and as a raw value, and tinted from green towards red as heat rises. When several
 * skills match, each writes to the same bar in turn, so the last one iterated decides what the bar
 * shows.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.UI.UIControls;
using Entitas;
using UnityEngine;

namespace CodeBase.Gameplay.Skills
{
  public class FillOverheatBarsSystem : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _overheatSkills;
    private readonly IGroup<GameEntity> _overheatBars;
    /// <summary>
    /// Tint end points: _maxColor at full heat and _minColor at no heat; only their red and green
    /// channels are blended.
    /// </summary>
    private readonly Color _maxColor = new Color32(234, 34, 0, 255);
    private readonly Color _minColor = new Color32(40, 175, 000, 255);

    public FillOverheatBarsSystem(GameContext game)
    {
      _overheatBars = game.GetGroup(GameMatcher.OverheatBar);
      _overheatSkills = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.SpellId,
        GameMatcher.Active,
        GameMatcher.OverheatLevel,
        GameMatcher.OverheatMax));
    }

    public void Execute()
    {
      foreach (GameEntity bar in _overheatBars)
      {
        DeactivateBarWhenNoActiveSkills(bar);

        foreach (GameEntity overheatSkill in _overheatSkills)
        {
          if (overheatSkill.OverheatLevel <= 0)
          {
            bar.OverheatBar.DeactivateGameObject();
            continue;
          }

          bar.OverheatBar.ActivateGameObject();

          // Example: level 30 of max 60 gives 0.5.
          var normalized = overheatSkill.OverheatLevel / overheatSkill.OverheatMax;
          bar.OverheatBar.SetValue(normalized, overheatSkill.OverheatLevel);

          // Linear blend per channel: at 0.5, red is (40+234)/2/255 ≈ 0.54 and green is
          // (175+34)/2/255 ≈ 0.41.
          bar.OverheatBar.ImFull
            .R(_minColor.r * (1f - normalized) + _maxColor.r * normalized)
            .G(_minColor.g * (1f - normalized) + _maxColor.g * normalized);
        }
      }
    }

    private void DeactivateBarWhenNoActiveSkills(GameEntity bar)
    {
      // With no active skills the inner loop never runs, so this is the only path that hides the
      // bar in that case.
      if (_overheatSkills.count == 0)
      {
        bar.OverheatBar.DeactivateGameObject();
      }
    }
  }
}
