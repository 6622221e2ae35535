/*
 * While Active, copies two tiling-and-offset vectors and two distortion strengths into the
 * distortion render feature's material each frame. It switches the feature to match Active every
 * frame, and OnDestroy turns it off so it does not outlive this component.
 */
using UnityEngine;
using Assets.View.TechArt.PostProcessing;

namespace View.TechArt.PostProcessing.Blur {
  public class ScreenDistortionPostEffectService : MonoBehaviour, IScreenDistortionPostEffectServicePostEffectService {
    public BlitRenderFeature ScreenDistortionRenderFeature;
    public Vector4 DistortionTex1St;
    public Vector4 DistortionTex2St;
    public float Distortion1;
    public float Distortion2;
    public bool Active;

    private static readonly int DistortionTex1StId = Shader.PropertyToID("_DistortionTex1_ST");
    private static readonly int DistortionTex2StId = Shader.PropertyToID("_DistortionTex2_ST");
    private static readonly int Distortion1Id = Shader.PropertyToID("_Distortion1");
    private static readonly int Distortion2Id = Shader.PropertyToID("_Distortion2");

    private Material Material => ScreenDistortionRenderFeature.Material;

    public void PlayAtPositionWorld(Vector2 pos) {
      // The world position is converted to screen space, but PlayPositionScreen does not use it.
      PlayPositionScreen(Camera.main.WorldToScreenPoint(pos));
    }

    /// <summary>
    /// Ignores the position; sets Active too, so the next Update keeps the feature on.
    /// </summary>
    public void PlayPositionScreen(Vector2 pos) {
      Active = true;
      ScreenDistortionRenderFeature.SetActive(true);
    }

    public void SetEffectActive(bool active) {
      Active = active;
    }

    private void Update() {
      // Because the feature's state is reset from Active every frame, turning the feature on or
      // off directly lasts only until the next Update.
      ScreenDistortionRenderFeature.SetActive(Active);

      if (!Active) {
        return;
      }
      
      // The _ST vectors follow Unity's texture convention: tiling in xy, offset in zw.
      Material.SetVector(DistortionTex1StId, DistortionTex1St);
      Material.SetVector(DistortionTex2StId, DistortionTex2St);
      Material.SetFloat(Distortion1Id, Distortion1);
      Material.SetFloat(Distortion2Id, Distortion2);
    }

    private void OnDestroy() {
      Active = false;
      ScreenDistortionRenderFeature.SetActive(false);
    }
  }
}
