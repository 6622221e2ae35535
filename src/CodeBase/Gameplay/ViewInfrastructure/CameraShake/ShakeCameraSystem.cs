/*
 * Turns each plain camera-shake request entity into one camera Shake call, then destroys that
 * entity so the request is used only once.
 */
using CodeBase.Infrastructure.Systems;
using Assets.CodeBase.View.Controllers.MainCamera;
using Entitas;
using Infrastructure.Injection;

namespace CodeBase.Gameplay.ViewInfrastructure.CameraShake
{
  public class ShakeCameraSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly LazyResolve<CameraController> _camera;
    private readonly IGroup<GameEntity> _shakes;

    public ShakeCameraSystem(
      GameContext game,
      LazyResolve<CameraController> camera)
    {
      _camera = camera;
      // Entities that also carry StrongShake or SuperStrongShake are left out of this group.
      _shakes = game.GetGroup(GameMatcher.AllOf(GameMatcher.CameraShake).NoneOf(GameMatcher.StrongShake, GameMatcher.SuperStrongShake));
    }

    public override void Execute()
    {
      // Copying into Buffer first lets destroying entities inside the loop leave the group's own
      // collection unchanged.
      foreach (GameEntity shake in _shakes.GetEntities(Buffer))
      {
        // Two requests in one frame produce two Shake calls.
        _camera.Value.Shake();
        shake.Destroy();
      }
    }
  }
}
