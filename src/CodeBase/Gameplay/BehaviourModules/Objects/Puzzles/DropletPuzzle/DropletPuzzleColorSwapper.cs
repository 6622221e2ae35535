/*
 * Animates one renderer's material from its previous puzzle color to a new one. ColorSwap sets
 * both ramp colors on the material, cancels any tween still running and drives a 0-to-1 lerp phase
 * through LeanTween. Awake copies the material so swappers that share one animate independently.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleColorSwapper : MonoBehaviour {
    public Renderer Renderer;
    private readonly PuzzleMaterialRampColor _materialRampColor = new PuzzleMaterialRampColor();
    private PuzzleColor _currentColor;
    private LTDescr _anim;
    
    /// <summary>
    /// The dice reads this to color the droplets that pass through it.
    /// </summary>
    public PuzzleColor CurrentColor => _currentColor;

    private void Awake() {
      Renderer.material = new Material(Renderer.material);
    }

    private void Reset() => 
      Renderer = GetComponent<Renderer>();

    public void ColorSwap(PuzzleColor color, float time) {
      _materialRampColor.SetRampColors(_currentColor, color, Renderer.material);
      _currentColor = color;
      
      CancelAnimation();
      _anim = LeanTween.value(Renderer.gameObject, LerpColor, 0f, 1f, time);
    }

    private void CancelAnimation() {
      if (_anim != null) LeanTween.cancel(gameObject, _anim.id);
    }

    private void LerpColor(float phase) => 
      _materialRampColor.SetRampLerp(phase, Renderer.material);
    
    private void OnDestroy() {
      CancelAnimation();
    }
  }
}
