using Assets.View.TechArt.PostProcessing;
using UnityEngine;

namespace View.TechArt.PostProcessing.Daze
{
  /// <summary>
  /// Switches a blit render feature on and fades its material's strength from 0 to 1 over the
  /// fade time; StopEffect switches it off at once.
  /// </summary>
  public class DazePostEffectService : MonoBehaviour, IDazePostEffectService
  {
    public BlitRenderFeature DazeRenderFeature;

    private static readonly int Value = Shader.PropertyToID("_Value");

    private float _value;
    private float _fadeTime;
    private bool _active;

    private Material Material => DazeRenderFeature.Material;

    public void StartEffect(float fadeTime)
    {
      _fadeTime = fadeTime;
      _value = 0;
      _active = true;
      Material.SetFloat(Value, _value);
      DazeRenderFeature.SetActive(true);
    }

    public void StopEffect()
    {
      _active = false;
      DazeRenderFeature.SetActive(false);
    }

    private void Update()
    {
      if (!_active || _value >= 1)
        return;

      // A fade time of 0 shows the full effect at once.
      _value = _fadeTime > 0 ? Mathf.MoveTowards(_value, 1, Time.deltaTime / _fadeTime) : 1;
      Material.SetFloat(Value, _value);
    }
  }
}
