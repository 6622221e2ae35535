/*
 * Animates a receiver's crystal and glow sprites whenever its PuzzleBeamActivated reports a state
 * change. Awake subscribes SetActivated and starts the glow fully transparent and disabled.
 * OnDestroy cancels the tweens and unsubscribes. Each switch cancels both running tweens and
 * starts new ones from the current colors. Durations scale with how far each color still has to
 * travel, so reversing halfway through takes about half of AnimTime.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  [RequireComponent(typeof(PuzzleBeamActivated))]
  public class PuzzleBeamReceiverColor : MonoBehaviour
  {
    public Color ActiveColor;
    public Color DisableColor;
    public SpriteRenderer CrystalRenderer;
    public SpriteRenderer GlowRenderer;
    public float AnimTime = 0.5f;
    public PuzzleBeamActivated PuzzleBeamActivated;
    private LTDescr _glowAnim;
    private LTDescr _crystalAnim;


    private void Awake()
    {
      PuzzleBeamActivated.OnStateChanged += SetActivated;
      GlowRenderer.color = ActiveColor.Alpha(0);
      GlowRenderer.enabled = false;
    }

    public void Activate()
    {
      CancelAnimation();
      ActivateGlow();
      ActivateCrystal();
    }

    public void SetActivated(bool activated)
    {
      if (activated)
        Activate();
      else
        Deactivate();
    }

    public void Deactivate()
    {
      CancelAnimation();
      DeactivateGlow();
      DeactivateCrystal();
    }

    private void CancelAnimation()
    {
      if (_glowAnim != null)
      {
        // Cancels by object and tween id, so only this receiver's tween is stopped.
        LeanTween.cancel(gameObject, _glowAnim.id);
        _glowAnim = null;
      }

      if (_crystalAnim != null)
      {
        LeanTween.cancel(gameObject, _crystalAnim.id);
        _crystalAnim = null;
      }
    }

    private void ActivateCrystal()
    {
      _crystalAnim = AnimateColor(DisableColor, ActiveColor, CrystalRenderer);
    }

    private LTDescr AnimateColor(Color from, Color to, SpriteRenderer spriteRenderer)
    {
      // Both callers pass CrystalRenderer, so the tween always starts from the crystal's current
      // color.
      Color start = CrystalRenderer.color;
      float distance = Distance(from, to, start);
      float time = distance * AnimTime;
      // When the crystal is already at the target color, null is returned, so CancelAnimation has
      // nothing to cancel.
      if (distance < 0.01)
        return null;

      return LeanTween.value(gameObject, c => SetColor(spriteRenderer, c), start, to, time);
    }

    private void DeactivateCrystal()
    {
      _crystalAnim = AnimateColor(ActiveColor, DisableColor, CrystalRenderer);
    }

    /// <summary>
    /// Picks the last channel (r, g, b, a) where a and b differ by more than 0.01, then returns how
    /// much of the way from a to b is still left from x. For a.r 0.2, b.r 1 and x.r 0.6 this gives
    /// (1-0.6)/(1-0.2) = 0.5, clamped to [0, 1]. If a and b are equal in every channel, the result
    /// is 0.
    /// </summary>
    private float Distance(Color a, Color b, Color x)
    {
      int colorIndex = -1;
      for (int i = 0; i < 4; i++)
      {
        if (Mathf.Abs(a[i] - b[i]) > 0.01f)
          colorIndex = i;
      }

      if (colorIndex == -1)
        return 0;

      return Mathf.Clamp((b[colorIndex] - x[colorIndex]) / (b[colorIndex] - a[colorIndex]), 0, 1);
    }

    private void DeactivateGlow()
    {
      Color currentColor = GlowRenderer.color;
      // The fade-out time follows the current alpha: alpha 1 takes the full AnimTime, and alpha
      // 0.4 takes 0.4 of it. The renderer is disabled only once the fade completes.
      float time = AnimTime * currentColor.a;
      _glowAnim = LeanTween.
        value(gameObject, c => SetColor(GlowRenderer, c), currentColor, ActiveColor.Alpha(0), time)
        .setOnComplete(() => GlowRenderer.enabled = false);
    }

    private void ActivateGlow()
    {
      // The renderer is enabled first so the fade-in is visible. The fade-in time is (1 - alpha)
      // of AnimTime.
      GlowRenderer.enabled = true;
      Color currentColor = GlowRenderer.color;
      float time = AnimTime * (1 - currentColor.a);
      _glowAnim = LeanTween.value(gameObject, c => SetColor(GlowRenderer, c), currentColor, ActiveColor, time);
    }

    private void SetColor(SpriteRenderer rend, Color color) =>
      rend.color = color;

    private void OnDestroy()
    {
      CancelAnimation();
      PuzzleBeamActivated.OnStateChanged -= SetActivated;
    }
  }
}
