using UnityEngine;
using Zenject;

namespace View.TechArt.PostProcessing.ChromaticAberration
{
  /// <summary>
  /// Chromatic aberration centred on this object: on enable, and on each UpdateEnabled, Enabled
  /// shows or hides the effect; while Enabled the centre follows the object on screen.
  /// </summary>
  public class ChromaticAberrationSettings : MonoBehaviour
  {
    public bool Enabled = true;
    public float Offset;

    private IChromaticAberrationService _aberration;

    [Inject]
    private void Construct(IChromaticAberrationService aberration)
    {
      _aberration = aberration;
    }

    private void OnEnable() =>
      UpdateEnabled();

    private void Update()
    {
      if (Enabled)
        _aberration.SetCenter(Camera.main.WorldToScreenPoint(transform.position));
    }

    public void UpdateEnabled()
    {
      if (!Enabled)
      {
        _aberration.Hide();
        return;
      }

      _aberration.SetZoneMask();
      _aberration.SetOffset(Offset);
      _aberration.Show();
    }
  }
}
