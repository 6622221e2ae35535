/*
 * Runs a two-step tutorial during a fight with a pack. When the pack is triggered, the enemies
 * become immortal with hidden bars and inactive modules, their HP is held at 75% or above, and a
 * bleed tip appears after a delay. When the bleed observer reports its value reached, the bleed
 * tip is replaced by a vibrance heal tip. When the vibrance observer completes, the tips are
 * hidden and the enemies return to normal battle. Player death or pack defeat hides the tips, and
 * defeat also unsubscribes for good. Delayed tip calls are kept as tokens so cleanup can cancel
 * them.
 */
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Common;
using Gameplay.BehaviourModules.Tutorial.VibranceTutorial;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Gameplay.BehaviourModules.Tutorial.Behaviours
{ 
  public class VibranceTip : ControllerBase
  { 
    /// <summary>
    /// This is a fraction of effective max HP. With a max of 200, an enemy is lifted back to 150
    /// whenever it drops below that while the tutorial is active.
    /// </summary>
    private const float KeepMonsterHpPercentage = 0.75f;
    public float FadeTime = 0.3f;
    public float FadeOutTime = 0.1f;
    public float AttackDelay = 3f;
    public float TipDelay = 1f;
    public float BleedValue = 10f;
    public PackSpawn PackToDefeat;

    [FormerlySerializedAs("Tip")] public TutorialTip BleedTip;
    public TutorialTip VibranceHealTip;

    private bool _activated;
    private EnemyPackController _enemyPack;
    private DelayToken _delayed;
    private BleedObserver _bleedObserver;
    private VibranceObserver _vibranceObserver;
    private DelayToken _changeTipDelayed;

    [Zenject.Inject]
    public void Construct(GameContext gameContext, AffectionContext affectionContext, EffectContext effectContext,
      EnemyPackController enemyPack)
    {
      _enemyPack = enemyPack;
      // Both observers are built at injection, using the serialized BleedValue. They are only
      // ticked from Update while the tutorial is active.
      _bleedObserver = new BleedObserver(effectContext, enemyPack, BleedValue);
      _vibranceObserver = new VibranceObserver(gameContext, affectionContext, effectContext, enemyPack);
    }

    protected override void OnStart()
    {
      base.OnStart();
      PackToDefeat.Triggered += OnActivated;
    }

    public override void Update()
    {
      base.Update();
      // Death stops the tutorial but keeps the Triggered subscription, so a later trigger of the
      // pack starts it again from a reset.
      if (Player.IsDead == true && _activated)
      {
        _activated = false;
        HideTooltips();
      }
      
      if (_activated == false)
        return;

      _bleedObserver.Update();
      _vibranceObserver.Update();
      KeepEnemyHp();
    }

    private void ActivateVibranceObserver()
    {
      HideBleedTip();
      // The heal tip appears 0.2 seconds later, after the bleed tip's default 0.1-second fade-out.
      // The token lets cleanup cancel it.
      _changeTipDelayed = global::Common.Delay.For(.2f, () => { VibranceHealTip.Show(FadeTime); });
      _vibranceObserver.Activate();
      _vibranceObserver.Complete += ContinueBattle;
    }

    private void ContinueBattle()
    {
      HideTooltips();
      RestoreEnemyInBattle();
    }

    private void OnActivated()
    {
      // Removing the handler before adding it keeps a single handler even when the pack is
      // triggered again after a player death.
      _bleedObserver.ValueReached -= ActivateVibranceObserver;
      _bleedObserver.ValueReached += ActivateVibranceObserver;

      _bleedObserver.Reset();
      _vibranceObserver.Reset();
      
      _activated = true;
      
      PackToDefeat.Defeated += OnDefeated;

      PrepareEnemyForTutorial();
      
      // This component's object is activated here. HideVibranceTip deactivates it again when the
      // heal tip's fade-out ends.
      gameObject.SetActive(true);
      _delayed = global::Common.Delay.For(TipDelay, () => { BleedTip.Show(FadeTime); });
    }

    private void PrepareEnemyForTutorial()
    {
      foreach (IGameMonster gameMonster in _enemyPack.ActivePack)
      {
        gameMonster.EnemyUI.HideBars();
        gameMonster.Monster.State.AddImmortal();
        SetAbilitiesActive(gameMonster, false);
      }
    }
    
    private void RestoreEnemyInBattle()
    {
      foreach (IGameMonster gameMonster in _enemyPack.ActivePack)
      {
        gameMonster.Monster.State.RemoveImmortal();
        gameMonster.EnemyUI.ShowBars();
        SetAbilitiesActive(gameMonster, true);
      }
    }

    private void KeepEnemyHp()
    {
      foreach (IGameMonster gameMonster in _enemyPack.ActivePack)
      {
        // Only monsters below the threshold change, and they are raised to exactly 75% of
        // effective max HP. Higher HP is left alone.
        if (gameMonster.Monster.CurrentHpPercentage < KeepMonsterHpPercentage)
          gameMonster.Monster.CurrentHp = gameMonster.Monster.MaxHp.Effective * KeepMonsterHpPercentage;
      }
    }

    private static void SetAbilitiesActive(IGameMonster monster, bool active)
    {
      foreach (var module in monster.AttachedModules)
        module.IsActive = active;
    }

    private void OnDefeated()
    {
      PackToDefeat.Defeated -= OnDefeated;
      PackToDefeat.Triggered -= OnActivated;

      _bleedObserver.CleanUp();
      _vibranceObserver.CleanUp();

      HideTooltips();
      DestroyDelayEntity();
    }

    /// <summary>
    /// This also cleans up both observers and cancels pending delays, so it is the shared stop path
    /// for death, completion and defeat.
    /// </summary>
    private void HideTooltips()
    {
      _bleedObserver.CleanUp();
      _vibranceObserver.CleanUp();
      DestroyDelayEntity();
      HideBleedTip();
      HideVibranceTip();
    }

    private void HideBleedTip()
    {
      // A tip is only hidden when it is active in the hierarchy. A tip still waiting on its delay
      // is stopped through its token instead.
      if (BleedTip.gameObject.activeInHierarchy == true) 
        BleedTip.Hide(FadeOutTime, null);
    }

    private void HideVibranceTip()
    {
      if (VibranceHealTip.gameObject.activeInHierarchy == true)
        VibranceHealTip.Hide(FadeOutTime, () => { gameObject.SetActive(false); });
    }

    protected override void OnDestroying()
    {
      PackToDefeat.Defeated -= OnDefeated;
      PackToDefeat.Triggered -= OnActivated;
      
      _bleedObserver.CleanUp();
      _vibranceObserver.CleanUp();
      DestroyDelayEntity();
    }

    private void DestroyDelayEntity()
    {
      // Each field is nulled after its token is destroyed, so repeated calls from HideTooltips,
      // OnDefeated and OnDestroying reach a given token only once.
      _changeTipDelayed.SafeDestroy();
      _changeTipDelayed = null;
      _delayed.SafeDestroy();
      _delayed = null;
    }
  }
}
