/*
 * A spell whose effect is always on. Initialize creates the spell entity through the base class
 * and then one effect from the caster onto the caster, using the current level's scheme; CleanUp
 * destroys that effect. Unlike ActiveSpell, SchemeFor does not fill in a default scheme.
 * InitLevelSchemeIfNeeded must therefore run before Initialize or any EffectTypeId read when
 * LevelScheme may be empty.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
  public class PassiveSpell : Spell
  {
    public EffectTypeId EffectTypeId => SchemeFor(Level).EffectTypeId;
    public override Sprite DisplayEffectIcon => SchemeFor(Level)?.Metadata?.EffectsMetadata?.Select(x => x.Icon).FirstOrDefault();

    private EffectEntity _effect;
    public List<SpellLevelScheme> LevelScheme;

    public override void Initialize(IAffectable caster)
    {
      base.Initialize(caster);

      _effect = CreateEffectEntity.AsEffect(
        Repo.Effects.ImprintFor(EffectTypeId),
        Caster,
        Caster,
        false);
    }

    public override void CleanUp()
    {
      _effect.Destroy();
      _effect = null;
      // Clears the flag so that the spell counts as uninitialized again after cleanup.
      Initialized = false;
    }

    public void InitLevelSchemeIfNeeded()
    {
      if (LevelScheme.IsNullOrEmpty())
        LevelScheme = new List<SpellLevelScheme> { new() };
    }
    
    protected SpellLevelScheme SchemeFor(int level)
    {
      // Levels above the list length reuse the last scheme; level 1 maps to index 0.
      if (level > LevelScheme.Count)
        return LevelScheme[^1];

      return LevelScheme[level - 1];
    }
  }
}
