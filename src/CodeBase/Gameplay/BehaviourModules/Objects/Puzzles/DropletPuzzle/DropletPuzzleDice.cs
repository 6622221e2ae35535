/*
 * Colors droplets that pass through it. On each droplet trigger it gives the droplet the current
 * color of the DropletPuzzleColorSwapper on the same object, sets the flash material's ramp to
 * that color and fires the animator's Start trigger. The flash material is copied once on the
 * first hit rather than in Awake.
 */
using UnityEngine;


namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleDice : MonoBehaviour {
    private static readonly int StartTrigger = Animator.StringToHash("Start");
    private readonly PuzzleMaterialRampColor _materialRampColor = new PuzzleMaterialRampColor();
    public Renderer FlashRenderer;
    public Animator Animator;
    
    private bool _initialized;
    private DropletPuzzleColorSwapper _colorSwapper;

    private void Awake() => 
      _colorSwapper = GetComponent<DropletPuzzleColorSwapper>();

    private void OnTriggerEnter2D(Collider2D col) {
      if (!col.TryGetComponent(out DropletPuzzleDroplet droplet))
        return;
      
      EnsureInitialize();
      
      droplet.SetPuzzleColor(_colorSwapper.CurrentColor);

      _materialRampColor.SetRampColor(_colorSwapper.CurrentColor, FlashRenderer.material);
      
      Animator.SetTrigger(StartTrigger);
    }

    private void EnsureInitialize() {
      if (_initialized)
        return;

      FlashRenderer.material = new Material(FlashRenderer.material);
      _initialized = true;
    }
  }
}
