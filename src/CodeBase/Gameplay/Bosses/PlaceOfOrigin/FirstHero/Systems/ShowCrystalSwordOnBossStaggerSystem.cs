/*
 * Shows the crystal sword artifact when the first hero boss becomes staggered. This happens only
 * while a first hero crystal sword artifact exists that is neither broken nor resolving.
 */
using System.Collections.Generic;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems
{
  public class ShowCrystalSwordOnBossStaggerSystem : ReactiveSystem<GameEntity>
  {
    private readonly LazyResolve<ArtifactService> _artifactService;
    private readonly IGroup<BossEntity> _artifacts;

    public ShowCrystalSwordOnBossStaggerSystem(BossContext boss, GameContext game, LazyResolve<ArtifactService> artifactService) :
      base(game)
    {
      _artifacts = boss.GetGroup(BossMatcher.AllOf(BossMatcher.ArtifactId, BossMatcher.CrystalSwordArtifact,
                                                   BossMatcher.FirstHeroArtifact)
                                           .NoneOf(BossMatcher.Broken, BossMatcher.Resolving));
      _artifactService = artifactService;
    }

    protected override ICollector<GameEntity>
      GetTrigger(IContext<GameEntity> context) => context.CreateCollector(GameMatcher.Staggered.Added());

    protected override bool Filter(GameEntity entity) => entity.isStaggered && entity.isFirstHeroBoss;

    protected override void Execute(List<GameEntity> entities)
    {
      // With no usable artifact nothing is shown. Otherwise Show runs once per artifact for each
      // staggered boss entity in the batch, so one artifact and one stagger give a single call.
      foreach (BossEntity _ in _artifacts)
      {
        foreach (GameEntity _2 in entities)
        {
          _artifactService.Value.Show(FirstHeroArtifactId.CrystalSword);
        }
      }
    }
  }
}
