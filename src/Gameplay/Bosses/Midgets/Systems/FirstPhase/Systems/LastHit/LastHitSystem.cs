/*
 * Detects when the boss finishes off its own summon. For each killed summon whose last damage
 * source is the boss, it clears the boss's active sacrifice target and places a PlacedLastHit
 * marker at the summon's position. That marker is read by SpawnBloodPoolOnBossLastHitSystem. It
 * also suppresses the summon's death FX and resets the boss's FailedLastHits count.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using Entitas;
using Infrastructure.Injection;
using View.SceneText;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems.LastHit
{
  public class LastHitSystem : IExecuteSystem
  {
    private readonly LazyResolve<SceneTextMaker> _sceneTextMaker;
    private readonly IGroup<GameEntity> _killedMinions;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<GameEntity> _heroes;

    public LastHitSystem(GameContext game)
    {
      _killedMinions = game.GetGroup(GameMatcher.AllOf(GameMatcher.Killed, GameMatcher.Summon, GameMatcher.WorldPosition,
        GameMatcher.LastDamageSource));
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable));
      _heroes = game.GetGroup(GameMatcher.AllOf(GameMatcher.Hero, GameMatcher.Affectable));
    }

    public void Execute()
    {
      // Runs only while a hero exists. A killed summon whose LastDamageSource is the boss counts as
      // the boss's last hit.
      foreach (GameEntity boss in _bosses)
      foreach (GameEntity sacrifice in _killedMinions)
      foreach (GameEntity _ in _heroes)
      {
        // Kills by the hero or anything else are skipped here.
        if (sacrifice.LastDamageSource.Affectable != boss.Affectable)
          continue;
        // The removal is guarded because removing an absent component throws in Entitas.
        boss.Make(x => x.RemoveActiveSacrificeTarget(), boss.hasActiveSacrificeTarget);
        BossPlacedLastHit(boss, sacrifice);
      }
    }

    private void BossPlacedLastHit(GameEntity boss, GameEntity sacrifice)
    {
      CreateEntity.Empty()
        .With(x => x.isPlacedLastHit = true)
        .With(x => x.isBossDependant = true)
        .AddWorldPosition(sacrifice.WorldPosition)
        .AddFrontOrder(sacrifice.LastDamageSource.FrontOrder);
      sacrifice.GameMonster.SuppressDeathFx = true;
      // A boss last hit resets the failure counter to zero.
      boss.ReplaceFailedLastHits(0);
    }
  }
}
