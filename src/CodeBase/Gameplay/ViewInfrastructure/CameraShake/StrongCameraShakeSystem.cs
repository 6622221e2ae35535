/*
 * Turns every entity tagged with both CameraShake and StrongShake into one strong camera shake,
 * then destroys it so it isn't replayed. Requests are read through Buffer because destroying them
 * alters the group mid-loop.
 */
using CodeBase.Infrastructure.Systems;
using Assets.CodeBase.View.Controllers.MainCamera;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.ViewInfrastructure.CameraShake
{
  public class StrongCameraShakeSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly LazyResolve<CameraController> _camera;
    private readonly IGroup<GameEntity> _shakes;

    public StrongCameraShakeSystem(
      GameContext game,
      LazyResolve<CameraController> camera)
    {
      _camera = camera;
      _shakes = game.GetGroup(GameMatcher.AllOf(GameMatcher.CameraShake, GameMatcher.StrongShake));
    }

    public override void Execute()
    {
      foreach (GameEntity shake in _shakes.GetEntities(Buffer))
      {
        _camera.Value.StrongShake();
        shake.Destroy();
      }
    }
  }
}
