/*
 * Centres the chromatic aberration post effect on each newly added request's world position,
 * converted to screen pixels through the main camera.
 */
using View.TechArt.PostProcessing;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Gameplay.EffectProcessing.Affection.Systems.ShaderEffects
{
  public class DrawChromaticAberrationFxSystem : ReactiveSystem<GameEntity>
  {
    private readonly IPostProcessServices _postProcessServices;
        
    public DrawChromaticAberrationFxSystem(GameContext game, IPostProcessServices postProcessServices) : base(game) => 
      _postProcessServices = postProcessServices;

    protected override ICollector<GameEntity> GetTrigger(
      IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.FxChromaticAberration.Added());

    protected override bool Filter(GameEntity fx) =>
      fx.isFxChromaticAberration && 
      fx.hasWorldPosition;

    protected override void Execute(List<GameEntity> fxs)
    {
      // Camera.main needs a camera tagged MainCamera. A point at its view centre maps to about
      // (Screen.width/2, Screen.height/2). With several requests in one batch, SetCenter is called
      // once per request in turn.
      foreach (GameEntity fx in fxs) 
        _postProcessServices.ChromaticAberration
          .SetZoneMask()
          .SetCenter(
            Camera.main.WorldToScreenPoint(fx.WorldPosition));
    }
  }
}
