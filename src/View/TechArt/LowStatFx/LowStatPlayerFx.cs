/*
 * Each frame, turns the player's hp and stamina fractions into strengths for the two overlays and
 * hides both while the player is dead. Construct makes the Follow component track the camera's
 * transform.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.MainCamera;
using UnityEngine;
using Zenject;

namespace View.TechArt.LowStatFx {
  public class LowStatPlayerFx : ControllerBase {
    public LowStaminaFx LowStaminaFx;
    [Space] public LowHpFx LowHpFx;
    public float LowStaminaThreshold = 0.3f;
    public float LowHpThreshold = 0.3f;

    private Follow _follow;

    [Inject]
    public void Construct(CameraController cameraController) {
      _follow = GetComponent<Follow>();
      _follow.ToFollow = cameraController.Camera.transform;
    }

    public override void Update() {
      // The base update runs before the overlays are touched.
      base.Update();
      if (Player.IsDead) {
        LowStaminaFx.gameObject.SetActive(false);
        LowHpFx.gameObject.SetActive(false);
        return;
      }

      var hpPercentage = Player.CurrentHpPercentage;
      // The strength grows as the fraction falls below the threshold, and the threshold must be
      // above 0. With a threshold of 0.3, hp at 0.15 gives 0.5, hp at 0 gives 1, and hp at or
      // above 0.3 gives 0.
      var hpFxPower = Mathf.Max(LowHpThreshold - hpPercentage, 0) / LowHpThreshold;
      LowHpFx.SetPower(hpFxPower);

      // The stamina fraction is taken against the effective maximum, so stat modifiers shift when
      // the overlay appears.
      var staminaPercentage = Player.Stamina / Player.Stats.MaxStamina.Effective;
      var staminaFxPower = Mathf.Max(LowStaminaThreshold - staminaPercentage, 0) / LowStaminaThreshold;
      LowStaminaFx.SetPower(staminaFxPower);
    }
  }
}
