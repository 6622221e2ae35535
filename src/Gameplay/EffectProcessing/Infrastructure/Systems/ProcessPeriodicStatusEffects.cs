/*
 * Each frame, adds elapsed time to applied periodic effects without Buildup and marks an effect as
 * initiator once its accumulated time reaches its Period, then restarts its counter.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Gameplay.EffectProcessing.Infrastructure.Systems
{
  public class ProcessPeriodicStatusEffects : IExecuteSystem
  {
    private readonly ITime _time;
    private readonly IGroup<EffectEntity> _appliedEffects;

    public ProcessPeriodicStatusEffects(EffectContext effects, ITime time) =>
      (_time, _appliedEffects) = (time, effects.GetGroup(EffectMatcher
        .AllOf(EffectMatcher.AppliedEffect, EffectMatcher.Period)
        .NoneOf(EffectMatcher.Buildup)));

    public void Execute()
    {
      foreach (EffectEntity effect in _appliedEffects)
      {
        float previousTimeSinceLastTick =
          effect.hasTimeSinceLastTick ? effect.TimeSinceLastTick : 0;

        effect.ReplaceTimeSinceLastTick(previousTimeSinceLastTick + _time.DeltaTime);

        // Time past the period is dropped: with Period 1 and an accumulated 1.3, the counter
        // restarts at 0, not 0.3.
        if (effect.TimeSinceLastTick >= effect.Period)
        {
          effect.ReplaceTimeSinceLastTick(0);
          effect.isInitiator = true;
        }
      }
    }
  }
}
