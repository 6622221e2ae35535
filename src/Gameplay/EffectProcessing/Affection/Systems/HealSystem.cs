/*
 * Applies buffered heal affections to living targets and reduces the amount when the target is
 * poisoned. The result shows as green floating text unless a dialog is active, then fx and sound
 * play and the affection is marked finished for the Heal stage. The poison penalty table is loaded
 * once from Resources when the system is built.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.EffectProcessing.Common;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Entitas;
using Gameplay.Components;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using View.SceneText;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class HealSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly AffectionContext _affections;
    private readonly SceneTextMaker _textMaker;
    private readonly IGroup<AffectionEntity> _heals;
    private readonly StatusPenaltyConfig _poisonPenaltyConfig;

    public HealSystem(AffectionContext affections, SceneTextMaker textMaker)
    {
      _textMaker = textMaker;
      _heals = affections.GetGroup(AffectionMatcher.AllOf(
          AffectionMatcher.AffectionId,
          AffectionMatcher.Healed,
          AffectionMatcher.Target));
      _poisonPenaltyConfig = Resources.Load<StatusPenaltyConfig>("Data/StatusEffectPenalties/PoisonPenaltyConfig");
    }

    public override void Execute()
    {
      foreach (AffectionEntity affection in _heals.GetEntities(Buffer))
      {
        // Only affections whose target appearance still exists are processed and marked finished.
        if (!affection.Target.Appearance.IsDestroyedOrNull())
        {
          float healedValue = ValueAfterPoisonPenalty(affection.Healed, affection.Target);
          affection.Target.ModifyCurrentHp(healedValue);
          
          if (!Game.HasActiveDialog)
            _textMaker.CombatMessage(affection.Target.Appearance.transform.position, string.Format("+{0:0.0}", healedValue), Color.green);
          
          affection
            .CreateFx()
            .CreateSoundFx();

          affection.AsFinished(AffectionExecution.Order.Heal);
        }
      }
    }

    /// <summary>
    /// Penalties are checked in list order, and the first whose ValueThreshold is at or above the
    /// poison's EffectValue applies; for example, a penalty of 0.25 turns a heal of 10 into 7.5. If
    /// no threshold is reached, MaxPenalty applies, and a target without poison gets the full
    /// value.
    /// </summary>
    private float ValueAfterPoisonPenalty(float initialValue, IAffectable target)
    {
      EffectEntity poison = target.Status(EffectKind.PoisonDot);
      if (poison == null)
      {
        return initialValue;
      }

      foreach (StatusPenalty penalty in _poisonPenaltyConfig.Penalties)
      {
        if (poison.EffectValue <= penalty.ValueThreshold)
        {
          return initialValue * (1 - penalty.Penalty);
        }
      }

      return initialValue * (1 - _poisonPenaltyConfig.MaxPenalty);
    }
  }
}
