/*
 * Shows each rage bar only while rage is above zero, passing the rage-to-max ratio and the raw
 * rage value. Zero or negative rage hides the bar.
 */
using Assets.CodeBase.Common.Extensions;
using Entitas;

namespace CodeBase.Gameplay.AffectableState.Systems.View
{
  public class ProcessRageBars : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _withBars;

    public ProcessRageBars(GameContext game) =>
      _withBars =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.RageBar, GameMatcher.Rage, GameMatcher.MaxRage));

    public void Execute()
    {
      foreach (GameEntity withBar in _withBars)
      {
        if (withBar.Rage <= 0)
          withBar.RageBar.DeactivateGameObject();
        else
        {
          withBar.RageBar.ActivateGameObject();
          withBar.RageBar.SetValue(withBar.Rage / withBar.MaxRage, withBar.Rage);
        }
      }
    }
  }
}
