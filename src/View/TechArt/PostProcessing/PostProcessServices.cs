/*
 * Hands out the five post-processing effect services, which sit as components on this same
 * GameObject, through their interfaces. Each service is found with GetComponent the first time it
 * is asked for and kept in a field after that. DisableAllPostProcessingFeatures switches all five
 * effects off in one call.
 */
using View.TechArt.PostProcessing.ChromaticAberration;
using Assets.View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.Daze;
using View.TechArt.PostProcessing.Ripple;
using CodeBase.View.TechArt.PostProcessing;
using UnityEngine;

namespace View.TechArt.PostProcessing
{
  /// <summary>
  /// Sits on the post-processing prefab beside the effect services and hands them out; each is
  /// looked up on this object the first time it is asked for.
  /// </summary>
  public class PostProcessServices : MonoBehaviour, IPostProcessServices
  {
    private RipplePostEffectService _ripple;
    private DazePostEffectService _daze;
    private RadialBlurPostEffectService _radialBlur;
    private ChromaticAberrationService _chromaticAberration;
    private GrayscaleService _grayscale;

    public IRipplePostEffectService Ripple => RippleService;
    public IDazePostEffectService Daze => DazeService;
    public IRadialBlurPostEffectService RadialBlur => RadialBlurService;
    public IChromaticAberrationService ChromaticAberration => ChromaticAberrationService;
    public IGrayscaleService GrayscaleService => Grayscale;

    /// <summary>
    /// The ??= operator is C#'s plain null check, not Unity's overloaded one, so a service that is
    /// cached and later destroyed is not looked up again.
    /// </summary>
    private RipplePostEffectService RippleService => _ripple ??= GetComponent<RipplePostEffectService>();
    private DazePostEffectService DazeService => _daze ??= GetComponent<DazePostEffectService>();
    private RadialBlurPostEffectService RadialBlurService => _radialBlur ??= GetComponent<RadialBlurPostEffectService>();
    private ChromaticAberrationService ChromaticAberrationService => _chromaticAberration ??= GetComponent<ChromaticAberrationService>();
    private GrayscaleService Grayscale => _grayscale ??= GetComponent<GrayscaleService>();

    /// <summary>
    /// Each call uses that service's own off switch. The ripple and daze services also clear their
    /// playing flags, so their Update stops writing to the material.
    /// </summary>
    public void DisableAllPostProcessingFeatures()
    {
      RippleService.Stop();
      DazeService.StopEffect();
      RadialBlurService.SetEffectActive(false);
      ChromaticAberrationService.Hide();
      Grayscale.Disable();
    }
  }
}
