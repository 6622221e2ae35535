/*
 * Runtime form of a monster spell. The constructor copies the SpellSetup values, and readiness and
 * cooldown go through the given arbiter, with the spell passing itself. Effects, Conditions and
 * TargetPicker are the setup's own instances, not copies, so every spell built from the same setup
 * shares them.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using CodeBase.Gameplay.BehaviourModules.CastSpells.Conditions;
using CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells
{
  public class MonsterSpell : ICooldownable
  {
    public int TypeId { get; private set; }

    public List<EffectDescription> Effects;
    public float Cooldown { get; private set; }

    public MonsterSpellTarget Target;
    public float CastDuration { get; private set; }
    public List<SpellCondition> Conditions;

    public SpellTargetPicker TargetPicker;
    /// <summary>
    /// The default of 1 is always replaced by setup.CastIndex in the constructor.
    /// </summary>
    public int CastIndex { get; set; } = 1;

    private ICooldownArbiter _cooldownArbiter;
    private IAffectable _owner;

    public MonsterSpell(int spellId, SpellSetup setup, IAffectable owner, ICooldownArbiter cooldownArbiter)
    {
      _owner = owner;
      _cooldownArbiter = cooldownArbiter;

      TypeId = spellId;
      Effects = setup.Effects;
      Cooldown = setup.Cooldown;
      CastIndex = setup.CastIndex;
      Target = setup.Target;
      CastDuration = setup.CastDuration;
      TargetPicker = setup.TargetPicker;
      Conditions = setup.Conditions;
    }

    public bool IsReady()
    {
      if (_cooldownArbiter.GetCooldownState(this) > 0)
      {
        return false;
      }

      // A null or empty condition list places no restriction. TrueForAll stops at the first
      // condition that returns false.
      if (!Conditions.IsNullOrEmpty())
      {
        return Conditions.TrueForAll(x => x.Satisfied());
      }

      return true;
    }

    public void PutOnCooldown()
    {
      // Spells with zero or negative Cooldown are never passed to the arbiter.
      if (Cooldown <= 0)
      {
        return;
      }

      _cooldownArbiter.SetOnCooldown(this, _owner);
    }
  }
}
