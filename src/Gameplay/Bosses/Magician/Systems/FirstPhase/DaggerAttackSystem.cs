/*
 * For each ready directed attack ability, plays attack animation 1 on every magician boss and
 * clears the ready flag. The ability then plays once per readiness.
 */
namespace Gameplay.Bosses.Magician.Systems.FirstPhase {
  using Behaviours;
  using Midgets;
  using CodeBase.Infrastructure.Systems;
  using Entitas;

  public class DaggerAttackSystem : BufferedExecuteSystem<BossEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    public DaggerAttackSystem(GameContext game, BossContext boss) {
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility, BossMatcher.Ready, BossMatcher.BossDependant)
        .AnyOf(
          BossMatcher.DirectedAttack1Ability
          , BossMatcher.DirectedAttack2Ability
          , BossMatcher.DirectedAttack3Ability
          , BossMatcher.DirectedAttack4Ability));

      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.MagicianBoss, GameMatcher.Conductor, GameMatcher.Affectable));
    }

    public override void Execute() {
      // Iterates a buffered copy because clearing isReady takes the entity out of the group during
      // the loop.
      foreach (BossEntity ability in _abilities.GetEntities(Buffer)) {
        // With no magician boss present, the ability stays ready and is checked again next frame.
        foreach (GameEntity boss in _bosses) {
          boss.Conductor.PlayAttack(1);
          ability.isReady = false;
        }
      }
    }
  }
}
