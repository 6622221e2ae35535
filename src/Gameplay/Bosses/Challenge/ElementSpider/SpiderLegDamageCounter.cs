/*
 * Totals the damage taken by the listed minions for one spider leg and shows that leg as banned
 * once the total reaches the threshold. Counting starts in OnStart, stops on StopCounting and
 * resumes with ResetCount, which also zeroes the total. Visual state is a 0.2-second tween of
 * material power: 1 for banned and 0 for active.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Fx;
using Common.Extensions;
using Gameplay.Combat.Attacks;
using UnityEngine;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  public class SpiderLegDamageCounter : ControllerBase
  {
    public ElementalLeg Leg;
    public GroupMaterialIntensity LegMaterialGroup;
    public GameObject ThresholdReachedFxPrefab;
    public Transform FxParent;

    public float TotalDamage { get; private set; }
    private float _banThreshold;
    private bool _thresholdReached;
    private bool _isCounting;
    /// <summary>
    /// Subscribed only in OnStart, so minions added later are not counted.
    /// </summary>
    public List<MinionController> CountFrom = new List<MinionController>();
    private LTDescr _banTween;
    private LTDescr _activeTween;

    /// <summary>
    /// With the default of 0, the first counted hit already reaches the threshold.
    /// </summary>
    public void SetBanThreshold(float threshold)
    {
      _banThreshold = threshold;
    }

    protected override void OnStart()
    {
      _isCounting = true;
      foreach (MinionController enemyController in CountFrom)
      {
        enemyController.Monster.DamageTaken += DamageTaken;
        enemyController.MonsterKilled += RemoveDeadFromCount;
      }
    }

    public void ResetCount()
    {
      TotalDamage = 0;
      _thresholdReached = false;
      _isCounting = true;
      ShowActiveLegVisuals();
    }

    public void ShowBannedLegVisuals()
    {
      float from = LegMaterialGroup.Power;
      _banTween = LeanTween.value(gameObject,
          (float v) => LegMaterialGroup.Power = v,
            from, 
            1f,
            time: 0.2f)
        .setOnComplete(() => _banTween = null);
    }

    public void ShowActiveLegVisuals()
    {
      float from = LegMaterialGroup.Power;
      _activeTween = LeanTween.value(gameObject,
          (float v) => LegMaterialGroup.Power = v,
            from, 
            0f,
            time: 0.2f)
        .setOnComplete(() => _activeTween = null);
    }

    public void StopCounting() => _isCounting = false;

    /// <summary>
    /// Removes every destroyed or dead controller, not only the one that was just killed.
    /// </summary>
    private void RemoveDeadFromCount(MonsterKilledArgs obj) =>
      CountFrom.RemoveWhere(x => x.IsDestroyedOrNull() || x.Monster == null || x.Monster.IsDead);

    private void DamageTaken(TakenDamage takenDamage)
    {
      // After StopCounting, damage is dropped entirely rather than saved for later.
      if (!_isCounting) return;
      
      // The total keeps growing past the threshold, so comparing least damaged legs still works.
      // For example, with threshold 100, hits of 60 and 50 give 110 and ban the leg on the second
      // hit.
      TotalDamage += takenDamage.ActualDamage;
      // The banned visuals and the effect appear only once between resets.
      if (_thresholdReached) return;

      if (TotalDamage >= _banThreshold)
      {
        _thresholdReached = true;
        ShowBannedLegVisuals();
        if (ThresholdReachedFxPrefab != null)
        {
          Injected.Instantiate(ThresholdReachedFxPrefab, FxParent.transform.position, Quaternion.identity);
        }
      }
    }

    /// <summary>
    /// Cancels running tweens and unsubscribes only from minions that still exist.
    /// </summary>
    public override void CleanUp()
    {
      if (_activeTween != null)
      {
        LeanTween.cancel(_activeTween.id);
        _activeTween = null;
      }

      if(_banTween != null)
      {
        LeanTween.cancel(_banTween.id);
        _banTween = null;
      }
      
      foreach (MinionController enemyController in CountFrom)
      {
        if (!enemyController.IsDestroyedOrNull() && enemyController.Monster != null)
        {
          enemyController.Monster.DamageTaken -= DamageTaken;
          enemyController.MonsterKilled -= RemoveDeadFromCount;
        }
      }

      base.CleanUp();
    }
    
    /// <summary>
    /// Leg name and total with two decimals, such as "Fire 12.50".
    /// </summary>
    public string TotalDamageFormatted => $"{Leg} {TotalDamage:0.00}";
  }
}
