/*
 * Drives the visuals of a vessel part under the boss. It finds the parent boss module and listens
 * to that boss conductor's state changes. Entering Cast1 enables the Animator. Leaving Cast1 stops
 * the animator, clears the cast sprite and plays the end FX. When this part's own monster is
 * killed, it plays the end FX, front and back blood bursts and a camera shake. CleanUp removes all
 * three subscriptions.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.Entitas;
using CodeBase.Gameplay.BehaviourModules;
using Mechanics;
using UnityEngine;
using static Mechanics.EnemyState;

namespace Gameplay.Bosses.Midgets.Behaviours
{
  public class MidgetBossLegVessel : EnemyDependant
  {
    public SpriteRenderer CastFxRenderer;
    public SpriteFX CastEndedFx;
    public Animator Animator;
    private MidgetBossBehavior _bossBehavior;

    protected override void OnAwake()
    {
      base.OnAwake();
      // The boss module is looked up among the parents, so the vessel must sit under the boss in
      // the hierarchy; OnStart uses it without a null check.
      _bossBehavior = GetComponentInParent<MidgetBossBehavior>();
    }

    protected override void OnStart()
    {
      base.OnStart();
      _bossBehavior.Parent.Conductor.StateEntered += BossEnteredState;
      _bossBehavior.Parent.Conductor.StateExited += BossExitedState;

      Parent.MonsterKilled += PlayKillVisuals;
    }

    private void BossEnteredState(EnemyState state)
    {
      if (state != Cast1) return;

      Animator.enabled = true;
    }

    private void BossExitedState(EnemyState state)
    {
      if (state != Cast1) return;

      // The Animator is disabled only when a cast renderer is assigned.
      if (CastFxRenderer != null)
      {
        Animator.enabled = false;
        CastFxRenderer.sprite = null;
      }

      if (CastEndedFx != null)
        CastEndedFx.Play();
    }

    private void PlayKillVisuals(MonsterKilledArgs _)
    {
      if (CastEndedFx != null)
        CastEndedFx.Play();

      Blood.PlayFront(Parent.WorldPosition, 400, 2.5f);
      Blood.PlayBackBlood(Parent.WorldPosition, 250, 2.5f);
      CreateEntity.AsCameraShake();
    }

    public override void CleanUp()
    {
      // Unity's bool conversion is false once the boss module is destroyed, so in that case
      // unsubscribing from its conductor is skipped.
      if (_bossBehavior)
      {
        _bossBehavior.Parent.Conductor.StateEntered -= BossEnteredState;
        _bossBehavior.Parent.Conductor.StateExited -= BossExitedState;
      }

      Parent.MonsterKilled -= PlayKillVisuals;
      base.CleanUp();
    }
  }
}
