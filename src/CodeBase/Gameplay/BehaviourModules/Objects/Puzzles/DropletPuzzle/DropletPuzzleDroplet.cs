/*
 * Drives one falling droplet. Drop activates it, turns on its sprite, collider, light and this
 * component, and tweens it down by FallDistance over FallTime. The fall ends when the tween
 * completes, when it hits a cube (which grades it first) or when it touches the player shield.
 * Every ending plays the sound and switches those parts off again, while the GameObject stays
 * active. SetPuzzleColor tints both the sprite ramp and the light.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  public class DropletPuzzleDroplet : MonoBehaviour {
    private PuzzleColor _puzzleColor;
    public float FallTime;
    public float FallDistance;
    public LeanTweenType FallEase = LeanTweenType.linear;
    private readonly PuzzleMaterialRampColor _materialRampColor = new PuzzleMaterialRampColor();
    private Collider2D _collider2D;
    public SpriteRenderer SpriteRenderer;
    public Light Light;
    private AudioSource _audioSource;
    private LTDescr _anim;

    public PuzzleColor PuzzleColor => _puzzleColor;

    private void Awake() {
      SpriteRenderer.material = new Material(SpriteRenderer.material);
      _audioSource = GetComponent<AudioSource>();
      _collider2D = GetComponent<Collider2D>();
    }

    public void Drop(Vector3 from) {
      this.ActivateGameObject();
      
      EnableComponents(true);

      // Cancelling before moving stops an earlier fall from moving the droplet after it has been
      // dropped again.
      CancelTween();
      transform.position = from;
      // Example: dropped from y 5 with FallDistance 3 and FallTime 1.5, it reaches y 2 after 1.5 s
      // along FallEase.
      _anim = LeanTween.moveY(gameObject, from.y - FallDistance, FallTime)
        .setEase(FallEase)
        .setOnComplete(OnFallEnded);
    }

    public void SetPuzzleColor(PuzzleColor puzzleColor) {
      _puzzleColor = puzzleColor;
      _materialRampColor.SetRampColor(_puzzleColor, SpriteRenderer.material);
      Light.color = GetColorByPuzzleColor(puzzleColor);
    }

    private void OnFallEnded() {
      _audioSource?.Play();

      EnableComponents(false);
    }

    private void EnableComponents(bool enable) {
      SpriteRenderer.enabled = enable;
      _collider2D.enabled = enable;
      enabled = enable;
      Light.enabled = enable;
    }

    private void CancelTween() {
      if (_anim != null)
        LeanTween.cancel(gameObject, _anim.id);
    }

    private void OnTriggerEnter2D(Collider2D col) {
      if (col.TryGetComponent(out DropletPuzzleCube cube)) {
        // The cube is graded before the fall stops, so it sees the color the dice gave the
        // droplet.
        cube.OnDropletCaught(this);
        DisableDropping();
        return;
      }

      if (col.IsOfLayer(LayerMask.GetMask("PlayerShield")))
        DisableDropping();
    }

    private void DisableDropping() {
      CancelTween();
      OnFallEnded();
    }

    private void OnDrawGizmosSelected() {
      Vector3 origin = transform.position;
      Vector3 point = new Vector3(origin.x, origin.y - FallDistance, origin.z);
      Gizmos.color = Color.red;
      Gizmos.DrawLine(origin, point);
    }

    private Color GetColorByPuzzleColor(PuzzleColor color) {
      switch (color) {
        case PuzzleColor.Blue:
          return Color.blue;
        case PuzzleColor.Yellow:
          return Color.yellow;
        case PuzzleColor.Green:
          return Color.green;
        case PuzzleColor.None:
        default:
          return Color.black;
      }
    }
  }
}
