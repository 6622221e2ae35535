/*
 * Base target picker that holds the owner set through SetOwner; subclasses override GetTargets.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking
{
  public class SpellTargetPicker
  {
    protected IAffectable Owner;

    public void SetOwner(IAffectable owner)
    {
      Owner = owner;
    }

    public virtual List<IAffectable> GetTargets()
    {
      // Without an override, callers receive null rather than an empty list.
      return null;
    }
  }
}
