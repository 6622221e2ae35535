/*
 * Collects the four cursor systems; Entitas runs them in the order they are added: show, hide,
 * tint, then visibility.
 */
using CodeBase.Gameplay.Skills;
using Gameplay.Skills.Cursor;
using Infrastructure.Injection.Systems;

namespace Gameplay.Skills
{
  public class CursorFxFeature : Feature
  {
    public CursorFxFeature(ISystemFactory systems)
    {
      Add(systems.Create<ShowEnchantOnCursorSystem>());
      Add(systems.Create<HideEnchantOnCursorSystem>());
      Add(systems.Create<ChangeCursorColorOnNextHitSystem>());
      Add(systems.Create<CursorVisibilitySystem>());
    }
  }
}
