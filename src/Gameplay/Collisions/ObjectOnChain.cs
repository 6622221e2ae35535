/*
 * Drives a chained 2D physics object that reacts to trigger contacts. When the hero's shield is
 * repelling, the object bounces away, charges the hero stamina, plays hit fx, a light camera shake
 * and a sound, then ignores the shield for 0.2 seconds. When the contact is instead on
 * HitLayerMask, it spawns its effect entity, spawns an extra effect if its parent carries the
 * enchant status, shuts off its physics and destroys itself through a SelfDestruct component. The
 * _neutralized flag stops any further trigger handling once that has happened. Construct must run
 * before any trigger, because both branches use the injected hero and fx service.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Components.Colliders;
using View.Components.Sounds;
using View.Components.VisualFx;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.Unit.CharacterAttributes;
using Assets.CodeBase.View.Fx;
using Assets.Entitas;
using Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Gameplay.Collisions
{
  public class ObjectOnChain : ControllerBase
  {
    /// <summary>
    /// Area passed to both the main effect and the enchanted extra effect.
    /// </summary>
    public float AOE = 10;
    public float EffectValue = 1f;
    public float RepellingPower = 10;
    public EffectTypeId EffectType;
    public VisualFx OnTriggerFx;
    public Rigidbody2D Rigidbody;
    public Collider2D Collider;
    public HingeJoint2D Joint;
    public LayerMask HitLayerMask;
    public PlayRandomSound RepelSound;
    public Action OnDestroyed;
    public EffectTypeId EnchantStatus;
    public EffectTypeId AdditionalEffectId;
    public float AdditionalEffectValue;
    public float EnchantStatusValueFactor;
    public UnityEvent OnEnchantedEffect;
    public UnityEvent OnTriggerHit;
    private HeroController _hero;
    private IFxService _fxService;
    private bool _neutralized;
    private bool _ignoreBlock;

    [Inject]
    private void Construct(HeroController heroController, IFxService fxService)
    {
      _hero = heroController;
      _fxService = fxService;
    }

    private void Awake()
    {
      if (Rigidbody == null)
        Rigidbody = GetComponent<Rigidbody2D>();
      if (Collider == null)
        Collider = GetComponent<Collider2D>();
      if (Joint == null)
        Joint = GetComponent<HingeJoint2D>();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
      // Guards the short time between Neutralize and actual destruction, and any trigger event
      // already queued.
      if (_neutralized)
        return;

      if (RepelledWithShield(other))
      {
        Bounce(other);
        // The repel cost comes from the hero's stamina config, so every successful repel costs the
        // same amount.
        Player.ReduceStamina(_hero.HeroStaminaConfig.RepelCost);
        _fxService.PlayProjectileHitFx(transform.position, true);
        CreateEntity.AsLightCameraShake();
        if (RepelSound)
          RepelSound.Play();
        // For 0.2 seconds RepelledWithShield returns false, so further shield contacts skip the
        // bounce and only go on to the HitLayerMask check.
        RewindBlockIgnore(0.2f);
        return;
      }

      if (other.IsOfLayer(HitLayerMask))
      {
        OnTriggerHit?.Invoke();
        Activate();
        // Activate returns early once _neutralized is set, so it has to run before Neutralize or
        // no effect would spawn.
        Neutralize();
        PlayFxAndDestroy();
      }
    }

    /// <summary>
    /// All three must hold: the block window is not suppressed, the other collider is on the
    /// "PlayerShield" layer, and the hero is actively repelling.
    /// </summary>
    private bool RepelledWithShield(Collider2D other) => 
      !_ignoreBlock && other.IsOfLayer("PlayerShield") && _hero.HeroDefense.IsRepelling;

    private void Bounce(Collider2D shield)
    {
      float deviation = transform.position.x - shield.bounds.center.x;
      // Keeps the sign but forces a magnitude of at least 0.3, so a dead-centre hit still pushes
      // sideways; Mathf.Sign(0) is 1, so zero goes right. Example: offset 0.1 becomes 0.3, and
      // with a collider 1.5 wide it normalizes to 0.3/1.5*2 = 0.4, giving velocity (0.4, 1)*10 =
      // (4, 10).
      deviation = Mathf.Max(Mathf.Abs(deviation), 0.3f) * Mathf.Sign(deviation);
      float normalizedDeviation = deviation / Collider.bounds.size.x * 2;
      Rigidbody.velocity = new Vector2(normalizedDeviation, 1) * RepellingPower;
    }

    private void RewindBlockIgnore(float seconds)
    {
      _ignoreBlock = true;
      Delay.WithCoroutineFor(seconds, () =>
      {
        // Unity's overloaded bool check is false once this component is destroyed, which stops the
        // delayed callback from touching a dead object.
        if (this == false)
          return;
        
        _ignoreBlock = false;
      });
    }

    private void PlayFxAndDestroy()
    {
      if (OnTriggerFx != null)
      {
        // Unparenting keeps the fx alive after this object is destroyed and frees it from the
        // object's rotation.
        OnTriggerFx.transform.SetParent(null);
        OnTriggerFx.transform.localRotation = Quaternion.identity;
        OnTriggerFx.PlayWithChildren(transform.position, true);
      }
      StartDestroying();
    }

    private void StartDestroying()
    {
      // A SelfDestruct is added only when none is present. It gets a zero fuse and a 0.1 fade, and
      // its destroy event is forwarded to the OnDestroyed action.
      if (GetComponent<SelfDestruct>() == false)
        gameObject.AddComponent<SelfDestruct>()
          .With(x => x.SetFuseTime(0))
          .With(x => x.FadeTime = 0.1f)
          .OnDestroyed
          .AddListener(() => OnDestroyed?.Invoke());
    }

    private void Neutralize()
    {
      // Releases the chain link and disables the collider so no more triggers arrive. Making the
      // body kinematic with zero velocity freezes it in place while it fades.
      Joint.connectedBody = null;
      Joint.enabled = false;
      Collider.enabled = false;
      Rigidbody.isKinematic = true;
      Rigidbody.velocity = Vector2.zero;
      transform.localRotation = Quaternion.identity;
      _neutralized = true;
    }

    private void Activate()
    {
      if (_neutralized)
        return;

      // When OnTriggerFx exists, the spawned effect has its fx prefab path removed, so OnTriggerFx
      // is the only visual that plays.
      CreateEffectEntity.AsEffect(Repo.Effects.ImprintFor(EffectType), EnvironmentProducer.Instance, true, transform.position, EffectValue, AOE)
        .With(x => x.RemoveFxPrefabPath(), when: OnTriggerFx != null);

      if(EnchantStatus != EffectTypeId.None)
        ApplyAdditionalEffectWhenEnchanted();
    }

    private void ApplyAdditionalEffectWhenEnchanted()
    {
      // The enchant status is read from the HittableObject's Parent affectable, not from this
      // object itself.
      var affectable = GetComponent<HittableObject>();
      
      if(affectable.Parent.Affectable.HasStatus(EnchantStatus) == false)
        return;
      
      OnEnchantedEffect?.Invoke();
      // Value is the base plus the scaled status value. Example: base 2, status EffectValue 5 and
      // factor 0.5 give 2 + 5*0.5 = 4.5.
      CreateEffectEntity.AsEffect(
        Repo.Effects.ImprintFor(AdditionalEffectId), 
        EnvironmentProducer.Instance, 
        asInitiator: true, 
        transform.position, 
        AdditionalEffectValue + affectable.Parent.Affectable.Status(EnchantStatus).EffectValue * EnchantStatusValueFactor,
        aoe: AOE);
    }
  }
}
