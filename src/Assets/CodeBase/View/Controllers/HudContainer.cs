/*
 * HUD controller that shows or hides the whole HUD through one CanvasGroup's alpha, toggles the
 * hero's bars as a group, and every frame copies the player's HP and stamina into their bars.
 * Player is inherited from ControllerBase, and base.Update runs before the bars refresh.
 */
using Assets.CodeBase.View.UI.UIControls;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers
{
  public class HudContainer : ControllerBase
  {
    public CanvasGroup HudCanvasGroup;
    public StatBar HpBar;
    public StatBar StaminaBar;
    public global::CodeBase.View.UI.StatusEffects.StatusEffectsController StatusEffectBar;
    public global::CodeBase.View.UI.BuildupEffects.BuildupEffectsController BuildupEffectsController;

    public override void Update()
    {
      base.Update();
      UpdateBars();
    }

    /// <summary>
    /// Only alpha changes, so the group's interactable and raycast flags stay as set in the scene.
    /// </summary>
    public void Show() =>
      HudCanvasGroup.alpha = 1;

    public void Hide() =>
      HudCanvasGroup.alpha = 0;

    public void HideHeroBars()
    {
      HpBar.gameObject.SetActive(false);
      StaminaBar.gameObject.SetActive(false);
      StatusEffectBar.gameObject.SetActive(false);
      BuildupEffectsController.gameObject.SetActive(false);
    }

    public void ShowHeroBars()
    {
      HpBar.gameObject.SetActive(true);
      StaminaBar.gameObject.SetActive(true);
      StatusEffectBar.gameObject.SetActive(true);
      BuildupEffectsController.gameObject.SetActive(true);
    }

    private void UpdateBars()
    {
      HpBar.SetValue(Player.Stats.CurrentHpPercentage, Player.Stats.CurrentHp, Player.Stats.MaxHp.Effective);
      StaminaBar.SetValue(Player.Stats.StaminaPercentage, Player.Stats.Stamina, Player.Stats.MaxStamina.Effective);
    }
  }
}
