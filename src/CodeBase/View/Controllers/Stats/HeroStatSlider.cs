/*
 * Base for hero stat bars, where subclasses turn the player's stats into a slider value and two
 * texts. While the gear controller reports the bar visible, Refresh applies them and reschedules
 * itself every second through a delay token. Hiding the bar or destroying it cancels the pending
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Model;
using Assets.CodeBase.View.Controllers.Gear;
using CodeBase.Common;
using TMPro;

namespace CodeBase.View.Controllers.Stats
{
  public abstract class HeroStatSlider : MonoBehaviour
  {
    public Slider Slider;
    public TextMeshProUGUI ValueText;
    public TextMeshProUGUI RegenText;
    private DelayToken _delayed;
    private GearController _gearController;

    protected abstract float GetSliderValue(StatsWrapper data);
    protected abstract string GetValueText(StatsWrapper data);
    protected abstract string GetRegenText(StatsWrapper data);

    [Inject]
    public void Construct(GearController gearController)
    {
      _gearController = gearController;
      // Subscribed at injection and removed only in OnDestroy, so the bar keeps reacting while its
      // object is inactive.
      gearController.OnVisibilityChanged += VisibilityChanged;
    }

    private void OnDestroy()
    {
      _gearController.OnVisibilityChanged -= VisibilityChanged;
      OnHide();
    }

    private void VisibilityChanged(bool visible)
    {
      if (visible)
        OnShown();
      else
        OnHide();
    }

    private void OnShown() => Refresh();

    private void OnHide()
    {
      _delayed.SafeDestroy();
      _delayed = null;
    }

    private void Refresh()
    {
      StatsWrapper data = Player.Get.Stats;
      // Each view element is optional: a null one is skipped and the others still update.
      if (Slider != null)
      {
        Slider.value = GetSliderValue(data);
      }

      if (ValueText != null)
      {
        ValueText.text = GetValueText(data);
      }

      if (RegenText != null)
      {
        RegenText.text = GetRegenText(data);
      }

      ScheduleNextRefresh();
    }

    /// <summary>
    /// Each run schedules the next, so updates repeat once per second until OnHide destroys the
    /// token.
    /// </summary>
    private void ScheduleNextRefresh() => 
      _delayed = global::Common.Delay.For(1f, Refresh);
  }
}
