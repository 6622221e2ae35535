/*
 * Starts a daze post-effect with a fade time, or stops it.
 */
namespace View.TechArt.PostProcessing.Daze
{
  public interface IDazePostEffectService
  {
    void StartEffect(float fadeTime);
    void StopEffect();
  }
}
