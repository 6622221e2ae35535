/*
 * Turns each ready, active pike ability into a DirectedThrow animation on the midget boss and
 * clears the ability's Ready flag. The projectiles appear later, when the animation's second
 * damage frame sets isPerformedAttack for SetupPikeAttackSystem.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.PikeAttack
{
  public class PikeAttackSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _abilities;
    private readonly IGroup<GameEntity> _bosses;

    public PikeAttackSystem(GameContext game, BossContext midgetBoss)
    {
      _abilities = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.PikeAttackAbility, BossMatcher.ActiveAbility,
        BossMatcher.Ready, BossMatcher.BossDependant));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Conductor, GameMatcher.Affectable));
    }

    public override void Execute()
    {
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      foreach (GameEntity boss in _bosses)
      {
        boss.Conductor.PlayAttack(BattleAnimEvent.DirectedThrow);
        ability.isReady = false;
      }
    }
  }
}
