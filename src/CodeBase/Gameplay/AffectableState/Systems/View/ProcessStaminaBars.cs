/*
 * Shows or hides each stamina bar according to the ShowStaminaBar flag. When shown, the bar gets
 * current stamina divided by effective max stamina, plus the raw stamina value.
 */
using Assets.CodeBase.Common.Extensions;
using Entitas;

namespace CodeBase.Gameplay.AffectableState.Systems.View
{
  public class ProcessStaminaBars : IExecuteSystem
  {
    private readonly IGroup<GameEntity> _withBars;

    public ProcessStaminaBars(GameContext game) =>
      _withBars =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.StaminaBar, GameMatcher.Affectable));

    public void Execute()
    {
      foreach (GameEntity withBar in _withBars)
      {
        // Unlike rage bars, visibility here follows the flag rather than the value, so an empty
        // bar can stay visible.
        if (!withBar.isShowStaminaBar)
          withBar.StaminaBar.DeactivateGameObject();
        else
        {
          withBar.StaminaBar.ActivateGameObject();
          withBar.StaminaBar.SetValue(
            withBar.Affectable.Stamina / withBar.Affectable.MaxStamina.Effective, withBar.Affectable.Stamina);
        }
      }
    }
  }
}
