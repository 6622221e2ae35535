/*
 * Low-stamina overlay: SetPower toggles the object and interpolates the dissolve, while opacity is
 * set separately through Opacity, scaled by FullOpacity.
 */
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace View.TechArt.LowStatFx {
  public class LowStaminaFx : ControllerBase {
    public float HiddenDissolve = 0;
    public float ShownDissolve = 0.3f;

    public float FullOpacity = 0.5f;

    private Material _material;
    private static readonly int DissolveId = Shader.PropertyToID("_Dissolve");
    private static readonly int OpacityId = Shader.PropertyToID("_Opacity");
    
    private Material Material {
      get {
        if (_material) {
          return _material;
        }

        return _material = GetComponent<MeshRenderer>().material;
      }
    }

    public void SetPower(float power) {
      gameObject.SetActive(power > float.Epsilon);
      Dissolve(Mathf.Lerp(HiddenDissolve, ShownDissolve, power));
    }

    private void Dissolve(float dissolve) {
      Material.SetFloat(DissolveId, dissolve);
    }

    public void Opacity(float opacity) {
      // Opacity(1) writes 0.5 with the default FullOpacity, so 1 here means the configured
      // maximum.
      Material.SetFloat(OpacityId, opacity * FullOpacity);
    }
  }
}
