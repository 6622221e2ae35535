/*
 * Reacts when a boss entity gains Ready. For ghost ship abilities, it clears Ready and tells the
 * Tormentress boss's GhostShipSummonBehaviour to start the ghost ship sequence.
 */
using CodeBase.Gameplay.Common;
using Entitas;
using System.Collections.Generic;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems
{
  public class GhostShipAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly GameContext _game;

    public GhostShipAbilitySystem(BossContext boss, GameContext game) : base(boss) =>
      _game = game;

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.Ready.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isGhostShipAbility && entity.isReady;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      {
        // Clearing Ready consumes the trigger, so the sequence starts once for each time the
        // ability becomes ready.
        ability.isReady = false;
        _game.tormentressBossEntity.GameMonster.GetBehaviour<GhostShipSummonBehaviour>().StartGhostShipSequence();
      }
    }
  }
}
