/*
 * Base for a serializable cast condition; MonsterSpell.IsReady requires every one of them to
 * return true.
 */
using System;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells.Conditions
{
  [Serializable]
  public abstract class SpellCondition
  {
    public abstract bool Satisfied();
  }
}
