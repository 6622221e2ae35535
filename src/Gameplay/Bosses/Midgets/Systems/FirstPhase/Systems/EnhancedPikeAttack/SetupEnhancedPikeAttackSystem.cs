/*
 * Fires the enhanced pike attack. Each ready, active, boss-dependant ability is paired with each
 * midget boss and setup. For each pairing it spawns a boss-dependant entity, produced by the boss,
 * that carries a random directed attack array from the setup's EnhancedPikeAttacks, and then
 * clears the ability's Ready flag.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using DirectedAttack = Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.EnhancedPikeAttack
{
  public class SetupEnhancedPikeAttackSystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<BossEntity> _abilities;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _setups;

    public SetupEnhancedPikeAttackSystem(GameContext game, BossContext midgetBoss)
    {
      _abilities = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.EnhancedPikeAttackAbility,
        BossMatcher.ActiveAbility,
        BossMatcher.Ready, BossMatcher.BossDependant));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Conductor, GameMatcher.Affectable));
      _setups = midgetBoss.GetGroup(BossMatcher.AllOf(BossMatcher.MidgetBossSetup, BossMatcher.BossDependant));
    }

    public override void Execute()
    {
      // Abilities are copied into Buffer because clearing isReady drops them from the group
      // mid-loop. If no boss or setup exists, the body never runs and the ability stays ready.
      foreach (BossEntity ability in _abilities.GetEntities(Buffer))
      foreach (GameEntity boss in _bosses)
      foreach (BossEntity setup in _setups)
      {
        CreateDirectedAttack(setup, boss.Affectable);
        ability.isReady = false;
      }
    }

    private static void CreateDirectedAttack(BossEntity setup, IAffectable bossAffectable)
    {
      DirectedAttack attack = setup.MidgetBossSetup.EnhancedPikeAttacks.PickRandom();
      CreateEntity.AsBossDependant(bossAffectable)
        .AddProducer(bossAffectable)
        .AddDirectedAttackArray(attack);
    }
  }
}
