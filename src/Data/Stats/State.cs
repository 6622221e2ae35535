/*
 * Tracks an entity's combat status. Most states are int counters that sources raise and lower in
 * pairs, and a state is on while its sum is above zero, so overlapping sources nest. Dodge, dialog
 * and an active riposte each add one to the invulnerability and effect-immunity sums through
 * private helpers. Reset clears the transient parts but leaves the base values and IsDead alone.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;

namespace Data.Stats
{
  public class State
  {
    public int InvulnerableBase;
    public int InvulnerableModifier;
    public int EffectImmune;
    private bool _stunned;
    public int Silenced;
    public int AttackBlocked;
    public int ImmortalBase;
    public int ImmortalModifier;
    private bool _parryHintActive;
    public bool IsDead;
    public bool IsReplenishingStamina;
    /// <summary>
    /// Starts at 1, so HP replenishes by default. A RemoveReplenishingHp with no matching add takes
    /// it to zero or below and stops replenishing.
    /// </summary>
    public int ReplenishingHp = 1;

    [NonSerialized] public bool HasActiveRiposte;
    
    [NonSerialized]
    private bool _invulnerableByDodge;
    [NonSerialized]
    private bool _effectImmuneByDodge;

    [NonSerialized]
    private bool _invulnerableByDialog;
    [NonSerialized]
    private bool _effectImmuneByDialog; 

    /// <summary>
    /// For example, a base of 0 with one AddInvulnerable and an active dodge sums to 2. After
    /// RemoveInvulnerable and the end of the dodge it is 0, so this is false. An extra remove
    /// leaves the modifier at -1, which cancels a base of 1.
    /// </summary>
    public bool IsInvulnerable => 
      InvulnerableBase + InvulnerableModifier
                       + InvulnerabilityModByDodge() 
                       + InvulnerabilityModByRiposte()
                       + InvulnerabilityModByDialog()
                       > 0;

    public bool IsEffectImmune =>
      EffectImmune + EffectImmuneModByDodge()
                   + EffectImmuneModByRiposte()
                   + EffectImmuneModByDialog()
                   > 0;

    public bool IsReplenishingHp =>
      ReplenishingHp > 0;

    /// <summary>
    /// This is a single bool, not a counter, so one SetStunned(false) clears the stun no matter
    /// what set it.
    /// </summary>
    public bool IsStunned => _stunned;

    public bool IsSilenced => Silenced > 0;

    public bool AttackIsBlocked => AttackBlocked > 0;
    public bool IsImmortal => ImmortalBase + ImmortalModifier > 0;

    public List<EffectTypeId> ImmunityToEffects = new List<EffectTypeId>();

    public bool IsParryHintActive => true;
    /// <summary>
    /// This is a shallow copy, except that the clone gets its own copy of the ImmunityToEffects list.
    /// </summary>
    public State Clone()
    {
      State clone = (State) MemberwiseClone();
      clone.ImmunityToEffects = new List<EffectTypeId>(ImmunityToEffects);
      return clone;
    }

    public void AddInvulnerable() =>
      InvulnerableModifier++;

    public void SetInvulnerableByDodge(bool value) =>
      _invulnerableByDodge = value;
    
    public void SetInvulnerableByDialog(bool value) =>
      _invulnerableByDialog = value;
    
    /// <summary>
    /// The base is stored as 0 or 1, while the modifier counts nested adds and removes.
    /// </summary>
    public void SetInvulnerableBase(bool value) =>
      InvulnerableBase = value ? 1 : 0;

    public void SetInvulnerableModifier(int value) => 
      InvulnerableModifier = value;

    public void RemoveInvulnerable() =>
      InvulnerableModifier--;

    public void AddEffectImmune() => 
      EffectImmune++;
    
    /// <summary>
    /// The Set methods overwrite a counter outright and discard any pending adds and removes.
    /// </summary>
    public void SetEffectImmune(int value) => 
      EffectImmune = value;

    public void RemoveEffectImmune() => 
      EffectImmune--;
    
    public void SetEffectImmuneByDodge(bool value) => 
      _effectImmuneByDodge = value;
    
    public void SetEffectImmuneByDialog(bool value) => 
      _effectImmuneByDialog = value;

    public void AddReplenishingHp() =>
      ReplenishingHp++;

    public void RemoveReplenishingHp() =>
      ReplenishingHp--;

    public void SetStunned(bool value) => 
      _stunned = value;

    public void AddSilenced() => 
      Silenced++;

    public void SetSilenced(int value) => 
      Silenced = value;
    

    public void RemoveSilenced() => 
      Silenced--;

    public void AddImmortal() => 
      ImmortalModifier++;

    public void SetImmortalModifier(int value) =>
      ImmortalModifier = value;
    
    public void SetImmortalBase(bool value) =>
      ImmortalBase = value ? 1 : 0;

    public void RemoveImmortal() => 
      ImmortalModifier--;

    public void AddAttackBlocked() => 
      AttackBlocked++;

    public void RemoveAttackBlocked() => 
      AttackBlocked--;

    /// <summary>
    /// True under blanket effect immunity, or when this effect type is listed in ImmunityToEffects.
    /// </summary>
    public bool IsImmuneTo(EffectTypeId effectTypeId) =>
      IsEffectImmune
      || ImmunityToEffects.Contains(effectTypeId);

    public void SetParryHintActive(bool value) => 
      _parryHintActive = value;

    /// <summary>
    /// Leaves InvulnerableBase, ImmortalBase and IsDead unchanged, turns stamina and HP
    /// replenishing back on and empties the per-type immunity list, so a reset entity keeps only
    /// its base protections.
    /// </summary>
    public void Reset()
    {
      IsReplenishingStamina = true;
      ReplenishingHp = 1;
      InvulnerableModifier = 0;
      _stunned = false;
      Silenced = 0;
      AttackBlocked = 0;
      EffectImmune = 0;
      HasActiveRiposte = false;
      ImmortalModifier = 0;
      _parryHintActive = false;
      _invulnerableByDodge = false;
      _effectImmuneByDodge = false;
      _invulnerableByDialog = false;
      _effectImmuneByDialog = false;
      ImmunityToEffects.Clear();
    }

    private int InvulnerabilityModByDodge() =>
      _invulnerableByDodge
        ? 1
        : 0;

    private int EffectImmuneModByDodge() =>
      _effectImmuneByDodge
        ? 1
        : 0;

    private int InvulnerabilityModByRiposte() =>
      HasActiveRiposte
        ? 1
        : 0;

    private int EffectImmuneModByRiposte() =>
      HasActiveRiposte
        ? 1
        : 0;

    private int InvulnerabilityModByDialog() =>
      _invulnerableByDialog
        ? 1
        : 0;
    
    private int EffectImmuneModByDialog() =>
      _effectImmuneByDialog
        ? 1
        : 0;
  }
}
