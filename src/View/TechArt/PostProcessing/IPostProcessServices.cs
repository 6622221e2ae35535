/*
 * Bundles the post-processing effect services behind one interface: five effect properties plus
 * one call that disables every post-processing feature.
 */
using View.TechArt.PostProcessing.ChromaticAberration;
using Assets.View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Daze;
using CodeBase.View.TechArt.PostProcessing;

namespace View.TechArt.PostProcessing
{
  public interface IPostProcessServices
  {
    IRipplePostEffectService Ripple { get; }
    IDazePostEffectService Daze { get; }
    IRadialBlurPostEffectService RadialBlur { get; }
    IChromaticAberrationService ChromaticAberration { get; }
    IGrayscaleService GrayscaleService { get; }
    void DisableAllPostProcessingFeatures();
  }
}
