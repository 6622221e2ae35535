/*
 * Reacts when a boss entity gains Ready. For shrapnel shot abilities, it clears Ready and has the
 * Tormentress boss fire shrapnel carrying the ability's effects.
 */
using CodeBase.Gameplay.Common;
using Entitas;
using System.Collections.Generic;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems
{
  public class ShrapnelShotAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly GameContext _game;

    public ShrapnelShotAbilitySystem(BossContext boss, GameContext game) : base(boss) =>
      _game = game;

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.Ready.Added());

    protected override bool Filter(BossEntity entity) =>
      entity.isShrapnelShotAbility && entity.isReady;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach(BossEntity x in abilities)
      {
        x.isReady = false;
        _game.tormentressBossEntity.GameMonster
          .GetBehaviour<ShrapnelShotBehaviour>().Act(x.Effects, 0);
      }
    }
  }
}
