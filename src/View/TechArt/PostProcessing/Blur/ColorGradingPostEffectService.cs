/*
 * While Active, copies exposure, hue, saturation and contrast into the render feature's material
 * each frame, switching the feature to match Active. OnDestroy switches the feature off so it does
 * not stay enabled with the last values.
 */
using UnityEngine;
using Assets.View.TechArt.PostProcessing;

namespace View.TechArt.PostProcessing.Blur {
  public class ColorGradingPostEffectService : MonoBehaviour {
    public BlitRenderFeature BlurRenderFeature;
    public float ExposureValue = 1;
    public float HueValue = 0;
    public float SaturationValue = 1;
    public float ContrastValue = 1;
    public bool Active = false;

    private static readonly int ExposureId = Shader.PropertyToID("_Exposure");
    private static readonly int HueId = Shader.PropertyToID("_Hue");
    private static readonly int SaturationId = Shader.PropertyToID("_Saturation");
    private static readonly int ContrastId = Shader.PropertyToID("_Contrast");

    private Material Material => BlurRenderFeature.Material;

    private void Update() {
      BlurRenderFeature.SetActive(Active);

      if (!Active) {
        return;
      }

      Material.SetFloat(ExposureId, ExposureValue);
      Material.SetFloat(HueId, HueValue);
      Material.SetFloat(SaturationId, SaturationValue);
      Material.SetFloat(ContrastId, ContrastValue);
    }

    private void OnDestroy() {
      Active = false;
      BlurRenderFeature.SetActive(false);
    }
  }
}
