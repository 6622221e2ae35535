using Assets.View.TechArt.PostProcessing;
using UnityEngine;

namespace View.TechArt.PostProcessing.ChromaticAberration
{
  /// <summary>
  /// Drives a blit render feature's chromatic aberration material: Show and Hide switch the feature,
  /// the centre is a 0..1 screen fraction, and the mask limits the effect to a zone or not.
  /// </summary>
  public class ChromaticAberrationService : MonoBehaviour, IChromaticAberrationService
  {
    public BlitRenderFeature AberrationRenderFeature;
    public Texture DefaultZoneMask;

    private static readonly int Offset = Shader.PropertyToID("_Offset");
    private static readonly int Center = Shader.PropertyToID("_Center");
    private static readonly int MaskProperty = Shader.PropertyToID("_Mask");

    private Material Material => AberrationRenderFeature.Material;

    public void Show() =>
      AberrationRenderFeature.SetActive(true);

    public void Hide() =>
      AberrationRenderFeature.SetActive(false);

    public void SetOffset(float value) =>
      Material.SetFloat(Offset, value);

    /// <summary>
    /// Normalises pixels to 0..1, e.g. (960, 540) on a 1920x1080 screen gives (0.5, 0.5).
    /// </summary>
    public void SetCenter(Vector2 screenPos) =>
      Material.SetVector(Center, new Vector4(screenPos.x / Screen.width, screenPos.y / Screen.height, 0, 0));

    public ChromaticAberrationService SetFullScreenMask()
    {
      Material.SetTexture(MaskProperty, Texture2D.whiteTexture);
      return this;
    }

    public ChromaticAberrationService SetZoneMask()
    {
      Material.SetTexture(MaskProperty, DefaultZoneMask);
      return this;
    }
  }
}
