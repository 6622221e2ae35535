/*
 * At a fixed interval, points each midget boss at the summoned monster with the lowest current HP
 * percentage as its sacrifice target. When no summons exist, the target is cleared instead. The
 * file also holds small GameEntity helpers for clearing the target and starting the sacrificial
 * attack.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.Systems;
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.Sacrifice
{
  public class ChooseSacrificeTargetSystem : RarelyExecuteSystem
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<GameEntity> _summons;

    public ChooseSacrificeTargetSystem(GameContext game, ITime time, float interval) : base(interval, time)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable));
      _summons = game.GetGroup(GameMatcher.AllOf(GameMatcher.GameMonster, GameMatcher.Summon));
    }

    protected override void Execute()
    {
      foreach (GameEntity boss in _bosses)
      {
        // With no summons, the target is removed and the method returns, so any later bosses in
        // the group are not visited in this pass.
        if (_summons.count <= 0)
        {
          boss.RemoveSacrificeTarget();
          return;
        }

        // Picks the weakest summon by HP percentage. For example, summons at 0.8 and 0.35 give the
        // 0.35 one.
        GameEntity target = _summons
          .AsEnumerable()
          .FindMin(x => x.GameMonster.Monster.CurrentHpPercentage);

        boss.ReplaceActiveSacrificeTarget(target.GameMonster);
      }
    }
  }

  public static class CleanCodeExtensions
  {
    /// <summary>
    /// Checks first because removing a component the entity lacks is not allowed in Entitas.
    /// </summary>
    public static void RemoveSacrificeTarget(this GameEntity boss)
    {
      if (boss.hasActiveSacrificeTarget)
        boss.RemoveActiveSacrificeTarget();
    }

    public static void PerformSacrificialAttack(this GameEntity boss)
    {
      // Plays conductor attack 1 and flags the boss as starting the sacrificial attack, so other
      // systems can react to the start.
      boss.Conductor.PlayAttack(1);
      boss.isStartingSacrificialAttack = true;
    }
  }
}
