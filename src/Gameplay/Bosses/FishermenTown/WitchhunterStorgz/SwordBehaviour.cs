/*
 * Binds per-ability animation-frame callbacks on the parent's enemy conductor before an ability
 * plays, and clears them afterwards. PlayAbility puts the effects callback into the frame slot
 * matching indices 1 to 6 and the ultimate callback into the shared custom slot, then starts the
 * animation. Cleanup nulls the same slots plus the dialog-finished slot. Appear shows the sprite
 * and plays dialog animation 1 in dialog mode, leaving dialog mode when it ends.
 */
namespace Gameplay.Bosses.FishermenTown.WitchhunterStorgz {
  using System;
  using Assets.CodeBase.Gameplay.BehaviourModules;
  using Assets.CodeBase.View.Controllers.Enemies;
  using UnityEngine;

  public class SwordBehaviour : BehaviourModule {
    public void PlayAbility(int abilityIndex, Action onUltimateCallback, Action onEffectsApplyCallback) {
      EnemyConductor conductor = Parent.Conductor;

      // An index outside 1 to 6 binds no frame callback, but the ultimate callback is still set
      // and the ability still plays.
      switch (abilityIndex) {
        case 1:
          conductor.Ability1FrameCallback = onEffectsApplyCallback;
          break;
        case 2:
          conductor.Ability2FrameCallback = onEffectsApplyCallback;
          break;
        case 3:
          conductor.Ability3FrameCallback = onEffectsApplyCallback;
          break;
        case 4:
          conductor.Ability4FrameCallback = onEffectsApplyCallback;
          break;
        case 5:
          conductor.Ability5FrameCallback = onEffectsApplyCallback;
          break;
        case 6:
          conductor.Ability6FrameCallback = onEffectsApplyCallback;
          break;
      }
      // Custom1Callback is one slot for every index, so each PlayAbility call replaces the
      // ultimate callback from the previous one.
      conductor.Custom1Callback = onUltimateCallback;

      conductor.PlayAbility(abilityIndex);
    }

    public void Cleanup(int forAbilityIndex) {
      EnemyConductor conductor = Parent.Conductor;

      switch (forAbilityIndex) {
        case 1:
          conductor.Ability1FrameCallback = null;
          break;
        case 2:
          conductor.Ability2FrameCallback = null;
          break;
        case 3:
          conductor.Ability3FrameCallback = null;
          break;
        case 4:
          conductor.Ability4FrameCallback = null;
          break;
        case 5:
          conductor.Ability5FrameCallback = null;
          break;
        case 6:
          conductor.Ability6FrameCallback = null;
          break;
      }
      conductor.Custom1Callback = null;
      conductor.DialogAnimationFinishedFrameCallback = null;
    }

    public void Appear() {
      EnemyConductor conductor = Parent.Conductor;
      conductor.SetInDialog(true);
      // The lambda stays bound until Cleanup nulls DialogAnimationFinishedFrameCallback.
      conductor.DialogAnimationFinishedFrameCallback = () => {
        conductor.SetInDialog(false);
      };

      Parent.Graphics.SrEnemy.enabled = true;

      conductor.PlayDialogAnimation(1, null);
    }
  }
}
