/*
 * Destroys all chromatic-aberration and ripple request entities in the cleanup phase, after the
 * reactive draw systems have consumed them, so each request acts for one frame.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.Systems.ShaderEffects
{
  public class CleanupFxRequests : BufferedCleanupSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _chromaticAberrations;
    private readonly IGroup<GameEntity> _ripples;

    public CleanupFxRequests(GameContext game)
    {
      _chromaticAberrations = game.GetGroup(GameMatcher.FxChromaticAberration);
      _ripples = game.GetGroup(GameMatcher.FxRipple);
    }

    protected override void Cleanup()
    {
      // Iterating the buffered copy matters because destroying an entity removes it from the group
      // being read.
      foreach (GameEntity fx in _chromaticAberrations.GetEntities(Buffer)) 
        fx.Destroy();
            
      foreach (GameEntity fx in _ripples.GetEntities(Buffer)) 
        fx.Destroy();
    }
  }
}
