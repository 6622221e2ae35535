/*
 * Polled every frame. A ready start-emit ability makes each boss switch on its EmitEffects
 * behaviour with the ability's emit parameters. Ready is then cleared, so the parameters are
 * applied once until the ability is readied again. The end-emit system switches the same behaviour
 * off.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class StartEmitEffectsAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _bossBuffer;

    public StartEmitEffectsAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.GameMonster));
      _abilities = boss.GetGroup(BossMatcher.AllOf(BossMatcher.StartEmitEffectsAbility,
        BossMatcher.ActiveAbility, BossMatcher.Ready));
      _bossBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      // Abilities are read before the boss loop, so clearing Ready for the first boss does not
      // hide the ability from the other bosses.
      List<BossEntity> abilities = _abilities.GetEntities(Buffer);
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
      {
        foreach (BossEntity ability in abilities)
        {
          ability.isReady = false;

          boss.GameMonster.GetBehaviour<EmitEffects>().SwitchOn(ability.EmitParams);
        }
      }
    }
  }
}
