/*
 * Polled every frame. While an end-emit ability is active and ready, every boss switches off its
 * EmitEffects behaviour. The ability's Ready flag is then cleared, so this runs once per
 * readiness.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class EndEmitEffectsAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _bossBuffer;

    public EndEmitEffectsAbilitySystem(GameContext game, BossContext boss) : base(2)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss));
      _abilities = boss.GetGroup(BossMatcher.AllOf(BossMatcher.EndEmitEffectsAbility,
        BossMatcher.ActiveAbility, BossMatcher.Ready));
      _bossBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      // Abilities are read once, before the boss loop, so every boss switches off even though the
      // first boss has already cleared Ready.
      List<BossEntity> abilities = _abilities.GetEntities(Buffer);
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
      {
        foreach (BossEntity ability in abilities)
        {
          ability.isReady = false;

          boss.GameMonster.GetBehaviour<EmitEffects>().SwitchOff();
        }
      }
    }
  }
}
