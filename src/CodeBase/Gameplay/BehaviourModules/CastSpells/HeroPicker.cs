/*
 * Target picker that returns a one-element list holding the injected hero's Affectable, regardless
 * of Owner.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking;
using CodeBase.View.Controllers.Hero;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
  [Serializable]
  public class HeroPicker : SpellTargetPicker
  {
    private HeroController _hero;

    [Inject]
    private void Construct(HeroController hero)
    {
      _hero = hero;
    }

    /// <summary>
    /// A new list is built on each call, so changing it does not affect later calls.
    /// </summary>
    public override List<IAffectable> GetTargets() =>
      new List<IAffectable>
      {
        _hero.Affectable
      };
  }
}
