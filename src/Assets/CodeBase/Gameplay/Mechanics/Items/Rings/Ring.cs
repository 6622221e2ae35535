/*
 * Defines ring items that carry up to three spells (active, passive and vibrance), each identified
 * by a SkillTypeId. Each spell is resolved lazily from the spell repository and cached on first
 * access. An Unknown id means no spell, while an id that doesn't resolve to the expected spell
 * type throws. Initialize binds the configured spells to a caster and links their spell entities
 * back to this ring; RefreshLevel then keeps spell levels in step with the ring's ascension level,
 * and CleanUp releases the spells. Using a ring tries to equip it.
 */
using CodeBase.View.Core.Tooltip;
using Assets.CodeBase.StaticData.EntityIds;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.EntityCore.Entities;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.Repositories;
using Mechanics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.CodeBase.Gameplay.Mechanics.Items.Rings
{
  public class Ring : Item
  {
    /// <summary>
    /// FormerlySerializedAs makes data saved under the old field names load into these fields.
    /// </summary>
    [FormerlySerializedAs("ActiveSkillId")] public SkillTypeId ActiveSpellId;
    [FormerlySerializedAs("PassiveSkillId")] public SkillTypeId PassiveSpellId;
    [FormerlySerializedAs("OverheatSkillId")] public SkillTypeId VibranceSpellId;
    
    
    /// <summary>
    /// Caches filled by the spell properties on the first successful lookup.
    /// </summary>
    private ActiveSpell _activeSpell;
    private PassiveSpell _passiveSpell;
    private VibranceSpell _vibranceSpell;

    public override ItemType ItemType => ItemType.Ring;
    
    public ActiveSpell ActiveSpell
    {
      get
      {
        if (ActiveSpellId == SkillTypeId.Unknown)
          return null;
          
        // The repository entry is cast with as, so a spell of the wrong type becomes null and
        // triggers the throw below.
        _activeSpell = _activeSpell ?? Repo.Spells[ActiveSpellId] as ActiveSpell;
        if (_activeSpell == null)
        {
          throw new System.NullReferenceException($"Active skill with id {ActiveSpellId} was not found.");
        }
        return _activeSpell;
      }
      private set => _activeSpell = value;
    }

    public PassiveSpell PassiveSpell
    {
      get
      {
        if (PassiveSpellId == SkillTypeId.Unknown)
          return null;
          
        _passiveSpell = _passiveSpell ?? Repo.Spells[PassiveSpellId] as PassiveSpell;
        if (_passiveSpell == null)
        {
          throw new System.NullReferenceException($"Passive skill with id {PassiveSpellId} was not found.");
        }
        return _passiveSpell;
      }
      private set => _passiveSpell = value;
    }
    
    public VibranceSpell VibranceSpell
    {
      get
      {
        if (VibranceSpellId == SkillTypeId.Unknown)
          return null;
          
        _vibranceSpell = _vibranceSpell ?? Repo.Spells[VibranceSpellId] as VibranceSpell;
        if (_vibranceSpell == null)
        {
          throw new System.NullReferenceException($"OverheatSkill skill with id {VibranceSpellId} was not found.");
        }
        return _vibranceSpell;
      }
      private set => _vibranceSpell = value;
    }
    
    public Ring() : base()
    {
      // Rings replace the default Ascension with one capped at MaxLevel 1, using DurabilityStep 1
      // and DurabilityChance 0.8.
      Ascension = new Ascension
      {
        DurabilityStep = 1,
        DurabilityChance = 0.8f,
        MaxLevel = 1
      };
    }
    
    /// <summary>
    /// Returns whatever Gear.TryEquip returns for this ring.
    /// </summary>
    public override Item PerformAction() => Assets.CodeBase.Common.Game.Gear.TryEquip(this);

    public void Initialize(IAffectable caster)
    {
      // Each configured spell is initialized for the caster, and its spell entity is linked back
      // to this ring.
      if (ActiveSpellId != SkillTypeId.Unknown)
      {
        ActiveSpell.Initialize(caster);
        ActiveSpell.SpellEntity.ReplaceAscendingItem(this);
      }

      if (PassiveSpellId != SkillTypeId.Unknown)
      {
        PassiveSpell.Initialize(caster);
        PassiveSpell.SpellEntity.ReplaceAscendingItem(this);
      }

      if (VibranceSpellId != SkillTypeId.Unknown)
      {
        VibranceSpell.Initialize(caster);
        VibranceSpell.SpellEntity.ReplaceAscendingItem(this);
      }
      
      // Runs last, so the newly initialized spells take the current ascension level.
      RefreshLevel();
    }

    public void CleanUp()
    {
      // The spell getters throw when a set id can't be resolved, so this call can throw as well as
      // skip absent spells.
      ActiveSpell?.CleanUp();
      PassiveSpell?.CleanUp();
      VibranceSpell?.CleanUp();
    }

    /// <summary>
    /// Reading ActiveSpell and VibranceSpell resolves them, and each of those tooltip sections is
    /// paired with a non-null check.
    /// </summary>
    public override TooltipModel TooltipModel(bool isEquipped, GearSlotTypeId? gearSlotTypeId, bool isComparable)
      => base.TooltipModel(isEquipped, gearSlotTypeId, isComparable)
       .AddAscensionLevel(Ascension.Level)
       .AddDurability(Ascension.Durability, Ascension.MaxDurability, Ascension.Durable)
       .AddSellPrice(Price)
       .AddActiveSkill(ActiveSpell, ActiveSpell != null)
       .AddOverheatSkill(VibranceSpell, VibranceSpell != null);

    public override void RefreshLevel()
    {
      // A level is applied only if the spell's LevelScheme has that many entries; for example,
      // ascension level 3 with a two-entry scheme leaves the spell at its current level.
      if (ActiveSpell != null && Ascension.Level <= ActiveSpell.LevelScheme.Count)
      {
        ActiveSpell.Level = Ascension.Level;
      }

      if (VibranceSpell != null && Ascension.Level <= VibranceSpell.LevelScheme.Count)
      {
        VibranceSpell.Level = Ascension.Level;
        // Vibrance spells also rebuild their effects after a level change.
        VibranceSpell.RefreshEffects();
      }
      
      if (PassiveSpell != null && Ascension.Level <= PassiveSpell.LevelScheme.Count)
      {
        PassiveSpell.Level = Ascension.Level;
      }
    }
  }
}
