/*
 * Consumes entities tagged with both CameraShake and SuperStrongShake: each triggers one
 * super-strong camera shake and is then destroyed. The loop runs over a Buffer snapshot so
 * destroying entities leaves it intact.
 */
using CodeBase.Infrastructure.Systems;
using Assets.CodeBase.View.Controllers.MainCamera;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.ViewInfrastructure.CameraShake
{
  public class SuperStrongCameraShakeSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly LazyResolve<CameraController> _camera;
    private readonly IGroup<GameEntity> _shakes;

    public SuperStrongCameraShakeSystem(
      GameContext game,
      LazyResolve<CameraController> camera)
    {
      _camera = camera;
      _shakes = game.GetGroup(GameMatcher.AllOf(GameMatcher.CameraShake, GameMatcher.SuperStrongShake));
    }

    public override void Execute()
    {
      foreach (GameEntity shake in _shakes.GetEntities(Buffer))
      {
        _camera.Value.SuperStrongShake();
        shake.Destroy();
      }
    }
  }
}
