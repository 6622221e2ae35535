/*
 * Drives a low-health overlay material: SetPower takes a 0..1 strength, hides the object at zero,
 * and interpolates the shader's dissolve and opacity between the hidden and shown values.
 */
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace View.TechArt.LowStatFx {
  public class LowHpFx : ControllerBase {
    public float HiddenDissolve = 0;
    public float ShownDissolve = 0.3f;
    public float HiddenOpacity = 0;
    public float ShownOpacity = 1;

    private Material _material;
    private static readonly int DissolveId = Shader.PropertyToID("_Dissolve");
    private static readonly int OpacityId = Shader.PropertyToID("_Opacity");

    private Material Material {
      get {
        if (_material) {
          return _material;
        }

        // Renderer.material returns this renderer's own material instance, which is cached after
        // the first access.
        return _material = GetComponent<MeshRenderer>().material;
      }
    }

    public void SetPower(float power) {
      // At power 0.5 the dissolve is 0.15 and the opacity 0.5. Mathf.Lerp clamps power to 0..1.
      gameObject.SetActive(power > float.Epsilon);
      Dissolve(Mathf.Lerp(HiddenDissolve, ShownDissolve, power));
      Opacity(Mathf.Lerp(HiddenOpacity, ShownOpacity, power));
    }

    private void Dissolve(float dissolve) {
      Material.SetFloat(DissolveId, dissolve);
    }

    private void Opacity(float opacity) {
      Material.SetFloat(OpacityId, opacity);
    }
  }
}
