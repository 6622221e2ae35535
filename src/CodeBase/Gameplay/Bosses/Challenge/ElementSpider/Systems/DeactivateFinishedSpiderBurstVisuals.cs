/*
 * When any of the fire, ice or poison burst flags is removed from an element spider boss entity,
 * this system asks the boss behaviour to deactivate the finished burst's materials.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.Bosses.Challenge.ElementSpider;

namespace CodeBase.Gameplay.Bosses.Challenge.ElementSpider.Systems
{
  public partial class DeactivateFinishedSpiderBurstVisuals : ReactiveSystem<GameEntity>
  {
    private readonly GameContext _game;

    public DeactivateFinishedSpiderBurstVisuals(GameContext game) : base(game) =>
      _game = game;

    /// <summary>
    /// Fires when any burst flag leaves an entity, so the finished burst's materials fade out.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher
        .AnyOf(GameMatcher.UnderFireBurst, GameMatcher.UnderIceBurst, GameMatcher.UnderPoisonBurst)
        .Removed());

    /// <summary>
    /// Entitas applies Filter at execution, so the entity must still be flagged as the spider boss
    /// then; any other entity is dropped.
    /// </summary>
    protected override bool Filter(GameEntity entity) =>
      entity.isElementSpiderBoss;

    protected override void Execute(List<GameEntity> entities)
    {
      // The entity needs a GameObj whose object carries ElementSpiderBehaviour.
      foreach (GameEntity boss in entities)
        boss.GameObj.GetComponent<ElementSpiderBehaviour>().DeactivateFinishedBurstMaterials();
    }
  }
}
