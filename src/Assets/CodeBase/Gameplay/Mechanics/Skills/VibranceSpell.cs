/*
 * A toggled spell with overheat values. On Initialize the spell entity gets a vibrance-spell link
 * plus the overheat maximum and heat step from the current level's scheme. Activate marks the
 * entity active and, unless only the instant overheat effect is requested, creates an enchant
 * effect on the caster. Deactivate clears the flag and destroys whatever effects exist.
 * RefreshEffects re-reads level data by deactivating, replacing the overheat values and
 * reactivating if the spell was active.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Mechanics.Skills;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;
using Extensions = Assets.CodeBase.Common.Extensions.Extensions;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  public class VibranceSpell : Spell, ICooldownable
  {
    public List<VibranceSpellLevelScheme> LevelScheme;

    private EffectEntity _enchantEffectEntity;
    private EffectEntity _vibranceEffectEntity;

    public float OverheatMax => SchemeFor(Level).OverheatMax;
    public float OverheatStep => SchemeFor(Level).OverheatStep;
    public EffectTypeId EnchantTypeId => SchemeFor(Level).EnchantEffectTypeId;
    public EffectTypeId VibranceEffectTypeId => SchemeFor(Level).VibranceEffectTypeId;
    public override Sprite DisplayEffectIcon => SchemeFor(Level)?.Metadata?.EffectsMetadata?.Select(x => x.Icon).LastOrDefault();
    int ICooldownable.TypeId => CooldownableTypeIdOffset + PrototypeId;
    public float Cooldown => SchemeFor(Level).Cooldown;
    /// <summary>
    /// Reads the spell entity, so it needs Initialize first.
    /// </summary>
    public bool IsActive => SpellEntity.isActive;
    /// <summary>
    /// The two flags separate the two Activate modes by whether an enchant effect exists.
    /// </summary>
    public bool IsFullyActive => IsActive && _enchantEffectEntity is not null;
    public bool OnlyVibranceActive => IsActive && _enchantEffectEntity is null;

    public override void Initialize(IAffectable caster)
    {
      base.Initialize(caster);

      SpellEntity
        .AddVibranceSpell(this)
        .AddOverheatMax(OverheatMax)
        .AddHeatStep(OverheatStep);
    }

    public void Activate(bool onlyInstantOverheatEffect = false)
    {
      SpellEntity.isActive = true;

      if (!onlyInstantOverheatEffect)
        _enchantEffectEntity = InitEnchantEffect(Caster);
    }

    public void Deactivate()
    {
      // The enabled check lets Deactivate run safely from CleanUp when the entity may already be
      // gone.
      if (SpellEntity.IsSafeEnabled())
        SpellEntity.isActive = false;

      _enchantEffectEntity?.SafeDestroy();
      _enchantEffectEntity = null;

      _vibranceEffectEntity?.SafeDestroy();
      _vibranceEffectEntity = null;
    }

    public override void CleanUp()
    {
      Deactivate();

      if (SpellEntity.IsSafeEnabled())
        SpellEntity.SafeDestroy();
      
      base.CleanUp();
    }

    public void RefreshEffects()
    {
      // Captured before Deactivate clears the active flag.
      var wasActive = SpellEntity.isActive;

      Deactivate();

      SpellEntity
        .ReplaceOverheatMax(OverheatMax)
        .ReplaceHeatStep(OverheatStep);

      // Uses the default argument, so a spell that was only vibrance-active comes back fully
      // active with a new enchant effect.
      if (wasActive)
        Activate();
    }

    public void InitLevelSchemeIfNeeded()
    {
      if (LevelScheme.IsNullOrEmpty())
        LevelScheme = new List<VibranceSpellLevelScheme> { new() };
    }

    private EffectEntity InitEnchantEffect(IAffectable caster) =>
      CreateEffectEntity
        .AsEffect(Repo.Effects.ImprintFor(EnchantTypeId), caster, caster, false)
        .AddSpellLink(SpellEntity.SpellId)
        .With(x => x.isEnchantEffect = true);

    public VibranceSpellLevelScheme SchemeFor(int level)
    {
      InitLevelSchemeIfNeeded();

      // Like ActiveSpell, a default scheme is ensured first. With two schemes, level 4 returns the
      // second.
      if (level > LevelScheme.Count)
        return LevelScheme[^1];

      return LevelScheme[level - 1];
    }

    /// <summary>
    /// Shows both effect type ids for the current level.
    /// </summary>
    public override string ToString() => $"{EnchantTypeId} | {VibranceEffectTypeId}";
  }
}
