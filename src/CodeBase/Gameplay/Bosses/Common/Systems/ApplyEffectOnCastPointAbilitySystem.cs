/*
 * Polled every frame. For each boss flagged as having performed its cast point, every ready,
 * active ability of this kind creates its effect entities at the boss's world position, with the
 * boss as producer. Both flags are then cleared, so one cast point fires the pending abilities
 * once.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class ApplyEffectOnCastPointAbilitySystem : BufferedExecuteSystem<BossEntity>
  {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _abilities;
    private readonly List<GameEntity> _bossBuffer;

    public ApplyEffectOnCastPointAbilitySystem(GameContext game, BossContext boss)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.Boss, GameMatcher.PerformedCastPoint, GameMatcher.WorldPosition));
      _abilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.ApplyEffectOnCastPointAbility, BossMatcher.ActiveAbility, BossMatcher.Effects,
        BossMatcher.Ready));
      _bossBuffer = new List<GameEntity>(2);
    }

    public override void Execute()
    {
      // Bosses are copied into a buffer, so clearing PerformedCastPoint, which removes a boss from
      // the group, does not disturb this loop.
      foreach (GameEntity boss in _bosses.GetEntities(_bossBuffer))
      {
        // Abilities are read again for each boss, so after the first boss clears Ready, a second
        // boss finds none.
        foreach (BossEntity ability in _abilities.GetEntities(Buffer))
        {
          ability.isReady = false;
          boss.isPerformedCastPoint = false;

          foreach (EffectDescription effect in ability.Effects)
          {
            CreateEffectEntity.AsEffect(effect, boss.Affectable, boss.WorldPosition);
          }
        }
      }
    }
  }
}
