/*
 * Bundles the five camera-shake systems into one feature; each consumes shake request entities of
 * its own kind, in the order added here.
 */
using Infrastructure.Injection.Systems;
using Entitas;

namespace CodeBase.Gameplay.ViewInfrastructure.CameraShake
{
  public class CameraShakeFeature : Feature
  {
    public CameraShakeFeature(ISystemFactory systems)
    {
      Add(systems.Create<LightCameraShakeSystem>());
      Add(systems.Create<LongZoomLightShakeCameraSystem>());
      Add(systems.Create<ShakeCameraSystem>());
      Add(systems.Create<StrongCameraShakeSystem>());
      Add(systems.Create<SuperStrongCameraShakeSystem>());
    }
  }
}
