/*
 * Drives an arrow sprite's shader by giving each instance a random seed once in Awake, then
 * pushing Phase to the material every frame so animating Phase animates the effect.
 */
using UnityEngine;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class ArrowFx : MonoBehaviour
  {
    private static readonly int PhaseProperty = Shader.PropertyToID("_Phase");
    private static readonly int ColorProperty = Shader.PropertyToID("_Color");
    private static readonly int SeedProperty = Shader.PropertyToID("_Seed");

    public float Phase;
    public float Alpha = 1;
    public SpriteRenderer SpriteRenderer;

    /// <summary>
    /// Reading material rather than sharedMaterial gives this renderer its own material instance,
    /// so seeds differ per arrow.
    /// </summary>
    private void Awake() => SpriteRenderer.material.SetFloat(SeedProperty, Random.value);

    private void Update() => SpriteRenderer.material.SetFloat(PhaseProperty, Phase);
  }
}
