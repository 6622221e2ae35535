/*
 * Refreshes what each hit catcher is touching on every execute. For every game entity with a
 * position, hit catcher, radius and contacts, it asks the physics cast for targets inside that
 * radius on the block layer mask, using the collision registry. The catcher's Contacts collection
 * is passed along, and ParryAttackSystem later matches attack ids against it.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.GamePhysics;
using Infrastructure.Injection;
using JetBrains.Annotations;

namespace Gameplay.Combat.Attacks.Systems {
  [UsedImplicitly]
  public class CheckHitCatcherContactsSystem : BufferedExecuteSystem<AttackEntity> {
    private readonly LazyResolve<ICollisionRegistry> _collisionRegistry;
    private readonly IPhysicsCast _physicsCast;
    private readonly IGroup<GameEntity> _hitCatchers;

    public CheckHitCatcherContactsSystem(GameContext game, LazyResolve<ICollisionRegistry> collisionRegistry, IPhysicsCast physicsCast) {
      _collisionRegistry = collisionRegistry;
      _physicsCast = physicsCast;
      _hitCatchers = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.WorldPosition,
        GameMatcher.HitCatcher,
        GameMatcher.Radius,
        GameMatcher.Contacts));
    }

    public override void Execute() {
      foreach (GameEntity hitCatcher in _hitCatchers) {
        _physicsCast.TargetsInRadius(
          hitCatcher.WorldPosition,
          hitCatcher.Radius,
          _physicsCast.LayerMaskForBlock(),
          _collisionRegistry.Value,
          hitCatcher.Contacts);
      }
    }
  }
}
