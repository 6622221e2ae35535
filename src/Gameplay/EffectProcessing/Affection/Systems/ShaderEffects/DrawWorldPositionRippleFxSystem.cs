/*
 * Adds a world-space ripple for each newly added ripple request that has a world position and is
 * not a screen-border effect.
 */
using View.TechArt.PostProcessing;
using System.Collections.Generic;
using Entitas;

namespace Gameplay.EffectProcessing.Affection.Systems.ShaderEffects
{
  public class DrawWorldPositionRippleFxSystem : ReactiveSystem<GameEntity>
  {
    private readonly IPostProcessServices _postProcessServices;
        
    public DrawWorldPositionRippleFxSystem(GameContext game, IPostProcessServices postProcessServices) : base(game) => 
      _postProcessServices = postProcessServices;

    protected override ICollector<GameEntity> GetTrigger(
      IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.FxRipple.Added());

    /// <summary>
    /// Ripple requests without WorldPosition pass neither this filter nor the screen-border one, so
    /// they produce no ripple before cleanup destroys them.
    /// </summary>
    protected override bool Filter(GameEntity fx) =>
      fx.isFxRipple && 
      fx.hasWorldPosition &&
      !fx.isScreenBorderFx;

    protected override void Execute(List<GameEntity> fxs)
    {
      foreach (GameEntity fx in fxs) 
        _postProcessServices.Ripple.AddWorldPosition(fx.WorldPosition);
    }
  }
}
