/*
 * Clears pending parry hint requests once the first hero boss itself is interrupted. Game entities
 * that gain both Affectable and Interrupted trigger the system. Each one is compared with the boss
 * by its Affectable reference. A match destroys every boss-context entity holding both a parry
 * hint request and a delay duration.
 */
using System.Collections.Generic;
using Common.Extensions;
using Entitas;
using Gameplay.Components;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Systems
{
  public class RemoveFirstHeroParryHintSystem : ReactiveSystem<GameEntity>
  {
    private readonly IGroup<BossEntity> _requests;
    private readonly List<BossEntity> _requestBuffer = new(8);
    private GameContext _game;

    public RemoveFirstHeroParryHintSystem(BossContext bossContext, GameContext game) : base(game)
    {
      _game = game;
      _requests = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.FistHeroParryHintRequest,
                                                         BossMatcher.DelayDuration));
    }

    protected override ICollector<GameEntity>
      GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.AllOf(GameMatcher.Affectable, GameMatcher.Interrupted)
                                         .Added());

    protected override bool Filter(GameEntity entity) => entity.isInterrupted && entity.hasAffectable;

    protected override void Execute(List<GameEntity> interrupted)
    {
      foreach (GameEntity target in interrupted)
      {
        // This return leaves the whole batch, not just this entity, since no target can match an
        // unavailable boss.
        if (_game.firstHeroBossEntity.IsSafeEnabled() == false
            || _game.firstHeroBossEntity.Affectable.IsDestroyedOrNull())
        {
          return;
        }

        if (target.Affectable == _game.firstHeroBossEntity.Affectable)
        {
          // The requests are copied into the buffer first, so destroying them does not change the
          // collection being looped over.
          foreach (BossEntity request in _requests.GetEntities(_requestBuffer))
          {
            request.Destroy();
          }
        }
      }
    }
  }
}
