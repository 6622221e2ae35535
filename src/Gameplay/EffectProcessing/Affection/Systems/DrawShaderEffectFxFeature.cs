/*
 * Groups the shader-driven screen effects (world-position ripple, screen-border ripple and
 * chromatic aberration) and runs CleanupFxRequests after them, since a Feature executes its
 * systems in the order they were added.
 */
using Gameplay.EffectProcessing.Affection.Systems.ShaderEffects;
using Infrastructure.Injection.Systems;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class DrawShaderEffectFxFeature : Feature
  {
    public DrawShaderEffectFxFeature(ISystemFactory systems)
    {
      Add(systems.Create<DrawWorldPositionRippleFxSystem>());
      Add(systems.Create<DrawScreenBorderRippleFxSystem>());
      Add(systems.Create<DrawChromaticAberrationFxSystem>());
      Add(systems.Create<CleanupFxRequests>());
    }
  }
}
