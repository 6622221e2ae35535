/*
 * Reacts when a boss ability entity gains the apply-effect, target, effects and ready components
 * together. For each boss in the game context with a conductor and an affectable, it creates one
 * effect entity per effect description. The target setting decides where each effect lands: on the
 * boss itself, on the hero resolved lazily at use, or at the position of each selected spawn
 * point. Clearing Ready takes the ability out of the collector's group, so it fires again only
 * after Ready is re-added.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using CodeBase.Gameplay.Bosses.Common;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.View.Controllers.Hero;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class ApplyEffectAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly LazyResolve<HeroController> _hero;
    private readonly IGroup<GameEntity> _bosses;

    public ApplyEffectAbilitySystem(GameContext game, BossContext boss, LazyResolve<HeroController> hero)
      : base(boss)
    {
      _hero = hero;
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Conductor, GameMatcher.Affectable));
    }

    protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) =>
      context.CreateCollector(BossMatcher.AllOf(BossMatcher.ApplyEffectAbility, BossMatcher.ApplyEffectTarget,
          BossMatcher.Effects, BossMatcher.Ready)
        .Added());

    /// <summary>
    /// The collector fires on Added, but the entity can change before execution, so the flags are
    /// checked again here. ActiveAbility is also required here, although it is not part of the
    /// trigger.
    /// </summary>
    protected override bool Filter(BossEntity entity) => entity.isApplyEffectAbility && entity.isActiveAbility && entity.isReady;

    protected override void Execute(List<BossEntity> entities)
    {
      foreach (BossEntity ability in entities)
      {
        foreach (GameEntity boss in _bosses)
        {
          ability.isReady = false;

          foreach (EffectDescription effect in ability.Effects)
            switch (ability.ApplyEffectTarget)
            {
              case ApplyEffectTarget.Self:
                // The boss is both the producer and the receiver of the effect.
                CreateEffectEntity.AsEffect(effect, boss.Affectable, boss.Affectable);
                break;
              case ApplyEffectTarget.Hero:
                CreateEffectEntity.AsEffect(effect, boss.Affectable, _hero.Value.Affectable);
                break;
              case ApplyEffectTarget.SpawnPoints:
                foreach (SpawnPointId pointId in ability.SelectedSpawnPoints)
                {
                  SpawnPoint sp = ability.SpawnPoints.Find(x => x.Id == pointId);
                  CreateEffectEntity.AsEffect(effect, boss.Affectable, sp.transform.position);
                }

                break;
            }
        }
      }
    }
  }
}
