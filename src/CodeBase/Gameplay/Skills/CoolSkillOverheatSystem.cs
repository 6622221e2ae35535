/*
 * Lowers spell overheat over time. Execute adds up frame time and runs Cool every 0.15 s or so.
 * Cool skips skills already at zero and skills heated within the last 0.5 s. It reduces each
 * remaining skill by 40% of its heat step.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Skills
{
  public class CoolSkillOverheatSystem : BufferedExecuteSystem<GameEntity>
  {
    private const float OverheatReductionDelay = 0.5f;
    private const float OverheatReductionPeriod = 0.15f;
    private readonly ITime _time;
    private readonly IGroup<GameEntity> _overheatSkills;

    private float _timeSinceLastTick;

    public CoolSkillOverheatSystem(GameContext game, ITime time)
    {
      _time = time;
      _overheatSkills = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.SpellId,
        GameMatcher.OverheatLevel));
    }

    public override void Execute()
    {
      // The check runs before DeltaTime is added, so cooling fires on the frame after the
      // accumulator passes the period.
      if (_timeSinceLastTick >= OverheatReductionPeriod)
      {
        Cool();
        _timeSinceLastTick = 0;
      }

      _timeSinceLastTick += _time.DeltaTime;
    }

    private void Cool()
    {
      foreach (GameEntity overheatSkill in _overheatSkills.GetEntities(Buffer))
      {
        if (overheatSkill.OverheatLevel <= 0)
        {
          continue;
        }

        if (_time.Current - overheatSkill.LastHeatAddedTime <= OverheatReductionDelay)
        {
          continue;
        }

        // Example: with a heat step of 10, each tick removes 4; ZeroIfNegative is applied to the
        // result.
        overheatSkill.ReplaceOverheatLevel((overheatSkill.OverheatLevel - overheatSkill.HeatStep * 0.4f)
          .ZeroIfNegative());
      }
    }
  }
}
