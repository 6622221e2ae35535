/*
 * Shows a pulsing white overlay once health is at 75% or lower, and hides it above that or on
 * death.
 */
using Assets.CodeBase.Common;
using Common;
using UnityEngine;

namespace CodeBase.View.Controllers.Hero
{
  public class HpLossOverlay : MonoBehaviour
  {
    private float _hpLossAlphaPulse = 30;
    public SpriteRenderer Renderer;

    public void Draw(float hpPercentage, bool isDead)
    {
      hpPercentage *= 100;
      if (hpPercentage > 75 | isDead)
      {
        Renderer.enabled = false;
        return;
      }

      if (Renderer.enabled == false)
        Renderer.enabled = true;
      // Pulse ranges over ±20, changing with game time at 5 radians per second.
      _hpLossAlphaPulse = 20f * Mathf.Sin(Game.Time.Current * 5f);

      byte hpLossAlpha = 0;
      if (hpPercentage > 50 && hpPercentage <= 75)
        hpLossAlpha = 50;

      if (hpPercentage > 25 && hpPercentage <= 50)
        hpLossAlpha = 100;

      if (hpPercentage <= 25)
        hpLossAlpha = 150;

      // At hpPercentage 0.4 (40) the base alpha is 100, so the final alpha swings between 80 and
      // 120.
      Renderer.color = new Color32(255, 255, 255, (byte)(hpLossAlpha + _hpLossAlphaPulse));
    }
  }
}
