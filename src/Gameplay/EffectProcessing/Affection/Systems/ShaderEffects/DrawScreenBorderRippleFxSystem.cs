/*
 * Handles ripple requests flagged as screen-border effects. The ripple is placed at the screen
 * centre, and a radial blur plays at the request's world position.
 */
using View.TechArt.PostProcessing;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Gameplay.EffectProcessing.Affection.Systems.ShaderEffects
{
  public class DrawScreenBorderRippleFxSystem : ReactiveSystem<GameEntity>
  {
    private readonly IPostProcessServices _postProcessServices;
        
    public DrawScreenBorderRippleFxSystem(GameContext game, IPostProcessServices postProcessServices) : base(game) => 
      _postProcessServices = postProcessServices;

    protected override ICollector<GameEntity> GetTrigger(
      IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.FxRipple.Added());

    /// <summary>
    /// This is the exact complement of DrawWorldPositionRippleFxSystem's filter, so a ripple with a
    /// world position is drawn by one of the two, never both.
    /// </summary>
    protected override bool Filter(GameEntity fx) =>
      fx.isFxRipple && 
      fx.isScreenBorderFx && 
      fx.hasWorldPosition;

    protected override void Execute(List<GameEntity> fxs)
    {
      foreach (GameEntity fx in fxs)
      {
        // The ripple ignores the world position: on a 1920×1080 screen it is always added at (960,
        // 540).
        _postProcessServices.Ripple.AddScreenPosition(
          new Vector2(Screen.width / 2f, Screen.height / 2f));
                
        _postProcessServices.RadialBlur.PlayAtWorldPosition(fx.WorldPosition);
      }
    }
  }
}
