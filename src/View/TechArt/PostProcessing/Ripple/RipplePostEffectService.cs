using Assets.View.TechArt.PostProcessing;
using UnityEngine;

namespace View.TechArt.PostProcessing.Ripple
{
  /// <summary>
  /// Plays a ripple through a blit render feature: each added position restarts the ripple there,
  /// the material's progress runs from 0 to 1 over Duration, then the feature switches off.
  /// </summary>
  public class RipplePostEffectService : MonoBehaviour, IRipplePostEffectService
  {
    public BlitRenderFeature RippleRenderFeature;
    public float Duration = 1f;

    private static readonly int Center = Shader.PropertyToID("_Center");
    private static readonly int Progress = Shader.PropertyToID("_Progress");

    private float _elapsed;
    private bool _playing;

    private Material Material => RippleRenderFeature.Material;

    public void AddWorldPosition(Vector2 worldPosition) =>
      AddScreenPosition(Camera.main.WorldToScreenPoint(worldPosition));

    /// <summary>
    /// Normalises pixels to 0..1, e.g. (960, 540) on a 1920x1080 screen gives (0.5, 0.5).
    /// </summary>
    public void AddScreenPosition(Vector2 pos)
    {
      Material.SetVector(Center, new Vector4(pos.x / Screen.width, pos.y / Screen.height, 0, 0));
      Material.SetFloat(Progress, 0);
      _elapsed = 0;
      _playing = true;
      RippleRenderFeature.SetActive(true);
    }

    public void Stop()
    {
      _playing = false;
      RippleRenderFeature.SetActive(false);
    }

    private void Update()
    {
      if (!_playing)
        return;

      _elapsed += Time.deltaTime;
      Material.SetFloat(Progress, Mathf.Clamp01(_elapsed / Duration));

      if (_elapsed >= Duration)
        Stop();
    }
  }
}
