/*
 * When a magician boss gains Disappeared, starts every registered invisible shape route and resets
 * the shape's damage count, so the threshold counts from the start of this invisible phase.
 */
namespace Gameplay.Bosses.Magician.Systems.SecondPhase {
  using System.Collections.Generic;
  using Entitas;

  public class InvisibleShapeRouteStartSystem : ReactiveSystem<GameEntity> {
    private readonly IGroup<BossEntity> _invisibleShapeRoutes;

    public InvisibleShapeRouteStartSystem(IContext<GameEntity> gameContext, IContext<BossEntity> bossContext) : base(gameContext) =>
      _invisibleShapeRoutes = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.InvisibleShapeRoute, BossMatcher.BossDependant));

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.Disappeared.Added());

    protected override bool Filter(GameEntity entity) => entity.isMagicianBoss && entity.isDisappeared;

    /// <summary>
    /// The triggering entities are unused. Any qualifying boss starts every route.
    /// </summary>
    protected override void Execute(List<GameEntity> _) {
      foreach (BossEntity invisibleShapeRoute in _invisibleShapeRoutes) {
        invisibleShapeRoute.InvisibleShapeRoute.StartRoute();
        invisibleShapeRoute.InvisibleShape.ResetDamageTaken();
      }
    }
  }
}
