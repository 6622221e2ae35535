/*
 * When a magician boss loses Disappeared, cancels every registered invisible shape route.
 */
namespace Gameplay.Bosses.Magician.Systems.SecondPhase {
  using System.Collections.Generic;
  using Entitas;

  public class InvisibleShapeRouteStopSystem : ReactiveSystem<GameEntity> {
    private readonly IGroup<BossEntity> _invisibleShapeRoutes;

    public InvisibleShapeRouteStopSystem(IContext<GameEntity> context, IContext<BossEntity> bossContext) 
      : base(context) =>
      _invisibleShapeRoutes = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.InvisibleShapeRoute, BossMatcher.BossDependant));

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.Disappeared.Removed());

    /// <summary>
    /// Re-checked at run time because Disappeared may have been added back since the removal was
    /// collected.
    /// </summary>
    protected override bool Filter(GameEntity entity) => entity.isMagicianBoss && !entity.isDisappeared;

    protected override void Execute(List<GameEntity> _) {
      foreach (BossEntity invisibleShapeRoute in _invisibleShapeRoutes) {
        invisibleShapeRoute.InvisibleShapeRoute.Cancel();
      }
    }
  }
}
