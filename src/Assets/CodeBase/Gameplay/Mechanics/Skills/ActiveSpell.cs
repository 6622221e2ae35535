/*
 * A levelled spell that the caster fires directly: it goes on cooldown and spawns an effect from
 * the current level's scheme. SchemeFor supplies all per-level data (effect type, cooldown, icon
 * metadata). It first fills in one default scheme if the list is empty, and it clamps levels above
 * the list length to the last entry. PerformAction starts the cooldown, resolves item ascension on
 * the spell entity, then creates an initiator effect from caster to caster that is linked to the
 * spell. Initialize must have run first so that Caster and SpellEntity are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Mechanics.Skills.Metadata;
using static Assets.CodeBase.Common.Game;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics.Skills
{
    public class ActiveSpell : Spell, ICooldownable
    {
      [NonSerialized] [HideInInspector] public Action Activated;
      [SerializeField] private List<SpellLevelScheme> _levelScheme;
     
      public EffectTypeId EffectTypeId => SchemeFor(Level).EffectTypeId;
      /// <summary>
      /// Prototype 7 gives cooldown type id 100007, since CooldownableTypeIdOffset is added to
      /// PrototypeId.
      /// </summary>
      int ICooldownable.TypeId => CooldownableTypeIdOffset + PrototypeId;
      public float Cooldown
      {
        get => SchemeFor(Level).Cooldown;
        // Writes into the stored scheme entry for the current level, so the change persists for
        // every later read at that level.
        set => SchemeFor(Level).Cooldown = value;
      }
      public override Sprite DisplayEffectIcon => SchemeFor(Level)?.Metadata?.EffectsMetadata?.Select(x => x.Icon).FirstOrDefault();

      public List<SpellLevelScheme> LevelScheme
      {
        get => _levelScheme;
        set => _levelScheme = value;
      }

      public ActiveSpell() => Level = 1;

      public virtual void PerformAction()
      {
        Assets.CodeBase.Common.Game.Cooldowns.SetOnCooldown(this, Caster);

        SpellEntity.ResolveItemAscension();

        CreateEffectEntity
          .AsInitiatorEffect(Repo.Effects.ImprintFor(EffectTypeId), Caster, Caster)
          .AddSpellLink(SpellEntity.SpellId);
      }

      public override void Initialize(IAffectable caster)
      {
        // Guard keeps repeated calls from creating a second spell entity through base.Initialize.
        if (Initialized)
          return;

        base.Initialize(caster);

        Initialized = true;
      }

      public void InitLevelSchemeIfNeeded()
      {
        if (_levelScheme.IsNullOrEmpty())
          _levelScheme = new List<SpellLevelScheme> { new() };
      }

      public SpellLevelScheme SchemeFor(int level)
      {
        InitLevelSchemeIfNeeded();

        // With three schemes, level 5 returns the third entry and level 2 returns index 1.
        if (level > _levelScheme.Count)
          return _levelScheme[^1];

        return _levelScheme[level - 1];
      }
    }
}
