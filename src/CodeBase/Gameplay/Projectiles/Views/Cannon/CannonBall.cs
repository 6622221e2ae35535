/*
 * Runs one cannonball fired from the ghost ship. Launch resets the visuals, starts the background
 * projectile, spawns muzzle fx at the ship and builds a retained attack entity. Each phase change
 * from the projectile opens or closes a parry window, syncs hit-impact collisions and attack
 * flags, and probes for overlaps using that phase's layer mask. A forward contact explodes the
 * ball where it is, and a reversed ball that returns to phase zero hits the ship. Update keeps the
 * attack position on the ball, and OnDestroy releases the entity.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers.Enemies;
using Gameplay.Combat.Attacks;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using UnityEngine.Rendering;
using Mechanics;
using Element = Mechanics.Element;
using Random = UnityEngine.Random;

namespace CodeBase.Gameplay.Projectiles.Views.Cannon
{
  public class CannonBall : MonoBehaviour
  {
    /// <summary>
    /// Parry window, inclusive at both ends. With the defaults, a phase of 1.2 is inside it and 2.1
    /// is outside.
    /// </summary>
    public float PhaseStartParry = 0.7f;
    public float PhaseEndParry = 2f;

    [Serializable]
    private class PhaseData
    {
      public float StartPhase;
      public LayerMask LayerMask;
    }
    public ProjectileFromBackground Projectile;
    [SerializeField]
    private PhaseData[] _data = Array.Empty<PhaseData>();
    public GameObject FireFx;
    public Collider2D Collider;
    public SortingGroup BallSortingGroup;
    public SortingGroup ExplosionGroup;
    /// <summary>
    /// Holds at most three overlaps per probe.
    /// </summary>
    private readonly Collider2D[] _contacts = new Collider2D[3];
    private ContactFilter2D _contactFilter = new ContactFilter2D
    {
      useTriggers = true,
      useLayerMask = true
    };
    public ProjectileFromBackground ProjectileFromBackground;
    public GameObject CannonFxPrefab;
    public HitImpact HitImpact;

    [SerializeField]
    private AttackSettings _attackSettings;
    public GhostShipBehaviour Ship;
    private AttackEntity _attackEntity;

    private void Awake()
    {
      Projectile.OnPhaseChanged += OnPhaseChanged;
    }

    public void Launch()
    {
      this.ActivateGameObject();
      ExplosionGroup.DeactivateGameObject();
      BallSortingGroup.ActivateGameObject();
      Projectile.ResetPosition();
      Projectile.Launch();
      Injected.Instantiate(CannonFxPrefab, Ship.transform.position, Ship.transform);
      SetupAttackEntity();
    }

    private void Update()
    {
      if (_attackEntity.IsSafeEnabled())
      {
        _attackEntity.ReplaceWorldPosition(transform.position.XY());
        HitImpact.RefreshImpactPositionOnAttackEntity(_attackEntity.Id);
      }
    }

    private void OnPhaseChanged(float phase, bool reverse)
    {
      // While the ball is reversed the window always counts as open.
      var shouldEnableParryCollider = reverse || (Projectile.Phase >= PhaseStartParry) && (Projectile.Phase <= PhaseEndParry);
      FireFx.SetActive(shouldEnableParryCollider);

      if (shouldEnableParryCollider && _attackEntity.IsSafeEnabled())
      {
        HitImpact.ActivateCollisions();
        _attackEntity.isWindingUp = false;
        _attackEntity.isCheckingParry = true;
      }

      // Parry checks stay on only while the player holds the cannonball repel status, overriding
      // the flag set just above.
      if (_attackEntity.IsSafeEnabled() && !Player.Get.HasStatus(EffectTypeId.CannonballRepelStatus))
      {
        _attackEntity.isCheckingParry = false;
      }
      
      // This runs after the window check, so past PhaseEndParry collisions end up disabled even
      // when reverse held the window open.
      if (Projectile.Phase >= PhaseEndParry)
      {
        if (_attackEntity.IsSafeEnabled())
          _attackEntity.isCheckingParry = false;
        HitImpact.DeactivateCollisions();
      }

      // A phase below every StartPhase yields null, which also skips the ship-hit check.
      PhaseData data = CurrentData(phase);
      if (data == null)
        return;
      CheckContacts(data.LayerMask);
      // A reversed ball that has come back to phase 0.01 or less counts as striking the ship.
      if (phase <= 0.01f & reverse)
        OnShipHit();
    }

    private void OnShipHit()
    {
      Ship.ProcessHit();
      // The explosion is reparented with its world position kept, so it follows the ship.
      ExplosionGroup.transform.SetParent(Ship.transform, true);
      OnHit();
    }

    private void CheckContacts(LayerMask layerMask)
    {
      _contactFilter.layerMask = layerMask;
      int count = Physics2D.OverlapCollider(Collider, _contactFilter, _contacts);
      if (count == 0)
        return;
      for (int i = 0; i < count; i++)
      {
        // OnContact accepts any collider, so the first overlap ends the flight: the ball explodes,
        // self-destruct is enabled and both attack flags are cleared.
        if (OnContact(_contacts[i]))
        {
          OnHit();
          GetComponent<SelfDestruct>().enabled = true;
          _attackEntity?.With(x => x.isWindingUp = false).With(x => x.isCheckingParry = false);
          return;
        }
      }
    }

    private void OnHit()
    {
      Projectile.CancelAnimation();
      BallSortingGroup.DeactivateGameObject();
      ExplosionGroup.ActivateGameObject();
      // Copies the ball's current sorting layer so the explosion draws at the same depth.
      ExplosionGroup.sortingLayerID = BallSortingGroup.sortingLayerID;
    }

    private bool OnContact(Collider2D contactCollider)
    {
      Debug.Log("Hits " + contactCollider);
      return true;
    }

    private PhaseData CurrentData(float phase)
    {
      if (_data == null)
        return null;
      PhaseData data = null;
      // Scans from the end. With entries at 0 and 1.5, a phase of 1.2 picks the first entry, and
      // 1.5 or more picks the second.
      for (int i = _data.Length - 1; i >= 0; i--)
        if (phase >= _data[i].StartPhase)
        {
          data = _data[i];
          break;
        }
      return data;
    }

    private void SetupAttackEntity()
    {
      // The attack starts winding up as a physical simple attack from the environment, aimed at a
      // random point on the hero's body. Effect lists are added only when the settings contain
      // any.
      _attackEntity = CreateAttackEntity.Empty().WithNewId().AddProducer(EnvironmentProducer.Instance)
        .AddOrigin(DamageOrigin.FastStrike)
        .AddProjectileFromBackground(Projectile)
        .AddFrontOrder(0)
        .AddWorldPosition(AttackBehaviour.RandomPositionWithinHeroBody())
        .AddStrikeSpritesPath("Visuals/Fx/Blood/defaultHitImpact")
        .AddDamage(_attackSettings.Damage)
        .Do(x => x.AddEffects(_attackSettings.Effects), !_attackSettings.Effects.IsNullOrEmpty())
        .Do(x => x.AddGuaranteedEffects(_attackSettings.GuaranteedEffects), !_attackSettings.GuaranteedEffects.IsNullOrEmpty())
        .AddElement(Element.Physical)
        .With(x => x.isWindingUp = true)
        .With(x => x.isSimpleAttack = true);
      // Retained with this object as owner; OnDestroy gives it up through SafeRelease.
      _attackEntity.Retain(this);
      HitImpact.SetAttackId(_attackEntity.Id);
    }

    private void OnDestroy()
    {
      _attackEntity.SafeRelease(this);
      _attackEntity = null;
      Projectile.OnPhaseChanged -= OnPhaseChanged;
    }
  }
}
