/*
 * Controls chromatic aberration: visibility, offset, screen-space center and mask; the mask
 * setters return the concrete service, so calls can chain.
 */
using UnityEngine;

namespace View.TechArt.PostProcessing.ChromaticAberration
{
  public interface IChromaticAberrationService
  {
    void Show();
    void Hide();
    void SetOffset(float value);
    void SetCenter(Vector2 screenPos);
    ChromaticAberrationService SetFullScreenMask();
    ChromaticAberrationService SetZoneMask();
  }
}
