using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Fx;
using Assets.Entitas;
using Infrastructure.Injection;
using UnityEngine;

namespace Gameplay.Combat
{
  /// <summary>
  /// Plays a sprite-sheet hit animation using a hit fx instance taken from the fx service. A null
  /// sprite path falls back to the default blood impact. Each instance is given a random rotation
  /// in 45-degree steps and is handed back through PutHitFx when it finishes.
  /// </summary>
  public class StrikeConductor
  {
    private const string DefaultHitPath = "Visuals/Fx/Blood/defaultHitImpact";
    
    private readonly LazyResolve<IFxService> _fxService;

    public StrikeConductor(LazyResolve<IFxService> fxService) => _fxService = fxService;

    public void AnimateStrike(string spritePath, Vector3 worldPosition, int fps = 10) =>
      AnimateStrike(ResourceManager.GetSprites(spritePath ?? DefaultHitPath), worldPosition, fps);

    private void AnimateStrike(Sprite[] sprites, Vector3 worldPosition, int fps = 10)
    {
      var hitFx = _fxService.Value.GetHitFx();
      hitFx.FPS = fps;

      hitFx.transform.position = worldPosition.Z(-2);
      // Scale is reset because instances are reused after PutHitFx and may carry an earlier scale.
      hitFx.transform.localScale = Vector3.one;
      hitFx.OnSprites = sprites;
      // Random.Range with int arguments excludes the maximum, so the rotation is 0, 45, 90 or 135
      // degrees.
      hitFx.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 4) * 45);
      

      // The completion callback returns the instance. Nothing else releases it, so the instance
      // must be allowed to finish playing.
      hitFx.Play(() => _fxService.Value.PutHitFx(hitFx));
    }
  }
}
