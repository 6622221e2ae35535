/*
 * After the conductor's damage frame marks the magician as having attacked, spawns a dagger for
 * each active directed attack ability. Each dagger is a boss-dependant entity holding a randomly
 * picked attack array and produced by the boss. The system then clears the attack flag and
 * requests a light camera shake.
 */
namespace Gameplay.Bosses.Magician.Systems.FirstPhase {
  using System.Collections.Generic;
  using DirectedAttacks.Behaviors.Array;
  using Entitas;
  using Midgets;
  using Assets.Entitas;
  using Assets.CodeBase.Common.Extensions;

  public class SetupDaggerAttackSystem : IExecuteSystem {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;

    /// <summary>
    /// The boss list is copied into a buffer because clearing isPerformedAttack removes the boss
    /// from the group during iteration.
    /// </summary>
    private readonly List<GameEntity> _bossBuffer = new List<GameEntity>(1);

    public SetupDaggerAttackSystem(GameContext game, BossContext boss) {
      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.MagicianBoss, GameMatcher.Affectable, GameMatcher.PerformedAttack));

      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ActiveAbility, BossMatcher.DirectedAttackArrays, BossMatcher.BossDependant)
        .AnyOf(
          BossMatcher.DirectedAttack1Ability
          , BossMatcher.DirectedAttack2Ability
          , BossMatcher.DirectedAttack3Ability
          , BossMatcher.DirectedAttack4Ability));
    }

    public void Execute() {
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer)) {
        // Several active abilities each spawn a dagger and a shake from a single attack flag.
        foreach (BossEntity ability in _abilities) {
          DirectedAttackArray attack = ability.DirectedAttackArrays.PickRandom();

          CreateEntity.AsBossDependant(boss.Affectable)
            .AddProducer(boss.Affectable)
            .AddDirectedAttackArray(attack);

          boss.isPerformedAttack = false;

          CreateEntity.AsLightCameraShake();
        }
      }
    }
  }
}
