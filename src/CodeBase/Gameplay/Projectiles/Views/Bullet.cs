/*
 * Moves a projectile straight toward a target point and resolves its first contact with the player
 * or the player's shield. Shoot sets the target, speed and callback, and FixedUpdate then steps
 * the position each physics tick. A trigger contact on the "Player" layer stops the bullet, calls
 * the callback and applies hit effects. A contact on the "PlayerShield" layer does the same with
 * blocked effects, a camera shake and the shield's blocked feedback, unless IgnoreBlock is set.
 * Both paths set Impacted, so later contacts are ignored, and end in DisposeWithFx, which hides
 * the bullet and destroys it after OnReachDestroyDelay.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using View.Controllers.HoldingSkills;
using Zenject;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class Bullet : ControllerBase
  {
    public Rigidbody2D Rigidbody;
    public Collider2D Trigger;
    public EnemyHitDetector HitDetector;
    public GameObject DestroyFx;
    public bool IgnoreBlock;
    public List<EffectDescription> OnBlockedEffects;
    public List<EffectDescription> OnHitTargetEffects;
    public float OnReachDestroyDelay;
    private bool _move;
    private float _linearSpeed;
    private Vector2 _linearTarget = new Vector2(-1000, 0);
    protected Action<Vector3, Collider2D> OnReached;
    private CursorShield _cursorShield;
    private Renderer[] _renderers;
    private HeroController _hero;

    protected bool Impacted;

    /// <summary>
    /// Renderers are cached once here, so Hide only disables renderers that exist at Awake.
    /// </summary>
    protected override void OnAwake()
    {
      base.OnAwake();
      _renderers = GetComponentsInChildren<Renderer>();
    }

    [Inject]
    private void Construct(CursorShield cursorShield, HeroController hero)
    {
      _hero = hero;
      _cursorShield = cursorShield;
    }

    private void FixedUpdate()
    {
      if (!_move) 
        return;
      
      // MoveTowards never overshoots, so the bullet stops on _linearTarget and then stays there.
      // For example, a speed of 10 with a 0.02 s fixed step moves it 0.2 units per tick.
      transform.position = Vector2.MoveTowards(transform.position, _linearTarget, _linearSpeed * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Nothing moves until this call sets _move.
    /// </summary>
    public void Shoot(Vector2 from, Vector2 to, float speed, Action<Vector3, Collider2D> onReached = null)
    {
      transform.position = from;
      _linearTarget = to;
      _linearSpeed = speed;
      OnReached = onReached;
      _move = true;
    }

    public void OnTriggerEnter2D(Collider2D other) 
      => ProcessHit(other);

    protected virtual void ProcessHit(Collider2D other)
    {
      // Impacted is set by both hit paths, so only the first qualifying contact is handled.
      if (Impacted)
        return;
      
      if (other.IsOfLayer("Player"))
        HitPlayer(other);

      if (HitShield(other))
      {
        ImpactWithShield(other);
        
        Assets.Entitas.CreateEntity.AsLightCameraShake();
        _cursorShield.PlayBlocked();
      }
    }

    private void ImpactWithShield(Collider2D shield)
    {
      StopMoving();
      ApplyBlockedEffectsIfNeeded();
      Impacted = true;
      DisposeWithFx();
    }

    private void ApplyBlockedEffectsIfNeeded()
    {
      if (OnBlockedEffects.IsNullOrEmpty())
        return;
      
      // The blocked effects are skipped only while the hero is repelling and the parry spam factor
      // is below 3. A factor of 2 skips them, while a factor of 3 applies them.
      if (IsPlayerRepelling())
        return;
      
      foreach (EffectDescription description in OnBlockedEffects)
        CreateEffectEntity.AsEffect(description, EnvironmentProducer.Instance, Player);
    }

    private bool IsPlayerRepelling() => 
      _hero.HeroDefense.IsRepelling &&
      StaticCleaners.GameContext().parryAttributesEntity.ParrySpamFactor < 3;

    private void HitPlayer(Collider2D other)
    {
      StopMoving();
      Impacted = true;
      // The callback receives the bullet's position at impact and the player collider, before the
      // bullet is hidden.
      OnReached?.Invoke(transform.position, other);
      DisposeWithFx();
      
      if (OnHitTargetEffects.IsNullOrEmpty())
        return;
      
      foreach (EffectDescription description in OnHitTargetEffects) 
        CreateEffectEntity.AsEffect(description, EnvironmentProducer.Instance, Player);
    }

    private bool HitShield(Collider2D other) => 
      !IgnoreBlock && other.IsOfLayer("PlayerShield");

    private void Stop()
    {
      StopMoving();
      Trigger.enabled = false;

      // Removing the body keeps physics from moving the hidden remains during the destroy delay.
      if (Rigidbody)
        Destroy(Rigidbody);
    }
    
    protected void StopMoving()
    {
      _move = false;
      DisableHitbox();
      
      if (!Rigidbody)
        return;

      // Zeroing velocity and gravity holds the body in place until Stop destroys it.
      Rigidbody.velocity = Vector2.zero;
      Rigidbody.angularVelocity = 0f;
      Rigidbody.gravityScale = 0f;
    }

    private float ToPlayer() => 
      transform.InFrontOfPlayer() ? 1 : -1;

    protected void DisposeWithFx()
    {
      Stop();
      Hide();
      DestroyFxIfExist();
    }

    private void Hide()
    {
      foreach (Renderer rend in _renderers) 
        rend.enabled = false;
    }

    private void DestroyFxIfExist()
    {
      if (DestroyFx != null)
        Injected.Instantiate(DestroyFx, transform.position, Quaternion.identity);
      
      // The delay applies whether or not a DestroyFx prefab was spawned.
      Destroy(gameObject, OnReachDestroyDelay);
    } 

    private void DisableHitbox()
    {
      if (HitDetector == null)
        return;

      if (HitDetector.HitBoxCollider != null)
        HitDetector.HitBoxCollider.enabled = false;
    }
  }
}
