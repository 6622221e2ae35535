/*
 * Regenerates stamina in ticks for affectable entities that are replenishing stamina and are off
 * cooldown. Each pass adds one tick, reduced for the player while frost is active, then puts the
 * entity back on cooldown for one regeneration period.
 */
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Common;
using Common.Timers.Cooldowns;
using CodeBase.Infrastructure.Systems;
using Mechanics;
using UnityEngine;

namespace Gameplay.AffectableState.Systems.Replenish
{
  using Entitas;
  using Assets.CodeBase.StaticData.EntityIds;

  public class ReplenishStaminaSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _replenishers;
    private readonly StatusPenaltyConfig _frostHeroPenaltyConfig;

    public ReplenishStaminaSystem(GameContext game) : base(16)
    {
      _replenishers = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.Affectable, GameMatcher.ReplenishingStamina, GameMatcher.CooldownUp));
      _frostHeroPenaltyConfig =
        Resources.Load<StatusPenaltyConfig>("Data/StatusEffectPenalties/FrostHeroPenaltyConfig");
    }
    
    public override void Execute()
    {
      // Iterates a buffered copy of the group, so the loop is not disturbed if PutOnCooldown
      // changes group membership.
      foreach (var entity in _replenishers.GetEntities(Buffer))
      {
        var affectable = entity.Affectable;

        var stamina = ValueAfterFrostPenalty(affectable.MainStats[StatsMain.StaminaTickValue].Effective, affectable);
        affectable.ModifyStamina(stamina);
        
        // The period is the reciprocal of the frequency: a frequency of 4 gives a 0.25 second
        // cooldown.
        var cooldown = 1.0f / affectable.MainStats[StatsMain.StaminaRegenFreq].Effective;
        entity.PutOnCooldown(cooldown);
      }
    }

    private float ValueAfterFrostPenalty(float initialValue, IAffectable target)
    {
      if (target != Player.Get)
        return initialValue;
      
      var frostEffect = target.Status(EffectKind.IceDot);
      if (frostEffect == null)
        return initialValue;

      // Thresholds are checked in list order and the first one at or above the frost value
      // applies, so they must be ascending. For example, a tick of 5 with frost 15 and thresholds
      // 10 and 20 at 0.2 and 0.4 gives 3. Past every threshold, MaxPenalty applies.
      foreach (var penalty in _frostHeroPenaltyConfig.Penalties)
      {
        if (frostEffect.EffectValue <= penalty.ValueThreshold)
          return initialValue * (1f - penalty.Penalty);
      }

      return initialValue * (1f - _frostHeroPenaltyConfig.MaxPenalty);
    }
  }
}
