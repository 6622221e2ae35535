/*
 * Spawns the regular pike attack once the boss's attack animation has reached its damage frame
 * (isPerformedAttack). It creates a boss-dependant entity, produced by the boss, carrying a random
 * array from the setup's PikeAttacks, clears the flag and adds a light camera shake.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using Entitas;
using Gameplay.DirectedAttacks.Behaviors.Array;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.PikeAttack
{
  public class SetupPikeAttackSystem : IExecuteSystem
  {
    private readonly IGroup<BossEntity> _setups;
    private readonly IGroup<GameEntity> _bosses;
    /// <summary>
    /// Sized for the single expected boss; clearing isPerformedAttack removes the boss from the
    /// group, hence the snapshot.
    /// </summary>
    private readonly List<GameEntity> _bossBuffer = new List<GameEntity>(1);

    public SetupPikeAttackSystem(GameContext game, BossContext midgetBoss)
    {
      _bosses =
        game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable, GameMatcher.PerformedAttack));
      _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
    }

    public void Execute()
    {
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
      foreach (BossEntity setups in _setups)
      {
        DirectedAttackArray attack = setups.MidgetBossSetup.PikeAttacks.PickRandom();
        CreateEntity.AsBossDependant(boss.Affectable)
          .AddProducer(boss.Affectable)
          .AddDirectedAttackArray(attack);
        // Without a setup entity this line is never reached and the flag stays set until one
        // exists.
        boss.isPerformedAttack = false;
        CreateEntity.AsLightCameraShake();
      }
    }
  }
}
