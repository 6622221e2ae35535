/*
 * Runs a ready solution-resolve ability. It closes the ability and starts its cooldown, then
 * spawns a solution object through the dice provider. Finally it starts resolving the matching
 * first hero artifact. Marking an artifact as resolving removes it from the groups the crystal
 * sword show systems read.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using Common.Timers.Cooldowns;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.View.Components.BossStuff;
using Entitas;
using Gameplay.Bosses.PlaceOfOrigin;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems
{
  public class SolutionResolveAbilitySystem : ReactiveSystem<BossEntity>
  {
    private readonly GameContext _game;
    private readonly IGroup<BossEntity> _artifacts;
    private LazyResolve<DiceProvider> _diceProvider;
    private LazyResolve<ArtifactService> _artifactService;

    public SolutionResolveAbilitySystem(BossContext boss, GameContext game, LazyResolve<DiceProvider> diceProvider, LazyResolve<ArtifactService> artifactService) :
      base(boss)
    {
      _artifactService = artifactService;
      _diceProvider = diceProvider;
      _game = game;
      _artifacts = boss.GetGroup(BossMatcher.AllOf(BossMatcher.ArtifactId, BossMatcher.FirstHeroArtifact));
    }

    protected override ICollector<BossEntity>
      GetTrigger(IContext<BossEntity> context) => context.CreateCollector(BossMatcher.Ready.Added());

    protected override bool Filter(BossEntity entity) => entity.isSolutionResolveAbility && entity.isReady;

    protected override void Execute(List<BossEntity> abilities)
    {
      foreach (BossEntity ability in abilities)
      {
        // Ready is cleared first so the ability cannot pass Filter again until Ready is added
        // anew.
        ability.isReady = false;
        ability.PutOnCooldown(ability.CooldownDuration);

        ProcessSolutionSpawn(ability);
        
        if (ability.hasFirstHeroArtifact)
        {
          foreach (BossEntity artifact in _artifacts)
          {
            // Artifacts match by their FirstHeroArtifact value. Every artifact sharing that value
            // is marked resolving and gets its own StartResolve call.
            if (artifact.FirstHeroArtifact == ability.FirstHeroArtifact)
            {
              artifact.isResolving = true;
              _artifactService.Value.StartResolve(artifact.FirstHeroArtifact);
            }
          }
        }
      }
    }

    private void ProcessSolutionSpawn(BossEntity ability)
    {
      DiceProvider diceProvider = _diceProvider.Value;
      diceProvider.HideActiveScene();
      
      GameEntity boss = _game.firstHeroBossEntity;
      SpawnPoint point = SolutionSpawnPoint(ability);

      // The solution receives the ability's delay and its unfair dice config, or null without one.
      // It also gets a BossDependantGameObject whose Parent is the boss's GameMonster cast with
      // as, which yields null for anything that is not a MinionController.
      diceProvider.InstantiateSolution(point.transform.position, ability.DelayDuration,
                                       ability.hasUnfairDiceConfig ? ability.UnfairDiceConfig : null).AddComponent<BossDependantGameObject>()
                  .With(x => x.Parent = boss.GameMonster as MinionController);

    }

    /// <summary>
    /// Only the first selected spawn point id is used. SelectedSpawnPoints must hold at least one
    /// id, because First throws otherwise.
    /// </summary>
    private static SpawnPoint SolutionSpawnPoint(BossEntity ability) =>
      ability.SpawnPoints.Find(x => x.Id == ability.SelectedSpawnPoints.First());
  }
}
