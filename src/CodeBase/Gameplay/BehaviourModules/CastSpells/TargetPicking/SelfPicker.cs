/*
 * Returns the owner given to SetOwner as the only target; before SetOwner is called, the list
 * holds null.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking
{
  [Serializable]
  public class SelfPicker : SpellTargetPicker
  {
    public override List<IAffectable> GetTargets() =>
      new List<IAffectable>
      {
        Owner
      };
  }
}
