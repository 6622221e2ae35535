/*
 * On every execute, calls HideEnchant on each visible cursor while no EnchantEffect entity exists.
 * Because it polls each frame, it keeps hiding for as long as that group is empty.
 */
using Entitas;

namespace Gameplay.Skills.Cursor
{
  public class HideEnchantOnCursorSystem : IExecuteSystem
  {
    private readonly IGroup<EffectEntity> _enchantEffects;
    private readonly IGroup<GameEntity> _cursors;

    public HideEnchantOnCursorSystem(GameContext game, EffectContext effects)
    {
      _cursors =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.Cursor).NoneOf(GameMatcher.CombatCursorHidden));
      _enchantEffects = effects.GetGroup(EffectMatcher.EnchantEffect);
    }

    public void Execute()
    {
      foreach (var cursor in _cursors)
      {
        // The group count is the same for every cursor in the loop, so all cursors are hidden
        // together or none are.
        if (_enchantEffects.count == 0)
        {
          cursor.Cursor.HideEnchant();
        }
      }
    }
  }
}
