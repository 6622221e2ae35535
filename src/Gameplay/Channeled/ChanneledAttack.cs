/*
 * Drives a beam that grows from StartPoint toward EndPoint, then holds until ChannelTime has
 * passed beyond TravelTime. While the cursor shield is held, the beam is either cut at the shield
 * or reflected off a circle around it. Otherwise it is cut at the first collider found on the
 * affected layers. Update writes the per-frame state in _caughtByShield, _redirectBlocked,
 * _affectedHit and _beamLastPoint. The DamageTick coroutine starts after DamageDelay and reads
 * that state every DamagePeriod to apply effects. ChanneledAttackBehaviour wires the endpoints and
 * targets and times the beam to a conductor cast, and ChanneledAttackFx renders every frame and
 * phase.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Common.Extensions;
using View.Controllers.HoldingSkills;
using Assets.CodeBase.StaticData.Repositories;
using Common;
using Common.Extensions;
using Common.Physics;
using Gameplay.BehaviourModules.Imprints;
using Gameplay.DirectedAttacks.Behaviors;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;
using Object = UnityEngine.Object;
using Effects = Assets.CodeBase.StaticData.Repositories.Effects;

namespace Gameplay.Channeled
{
  public class ChanneledAttack : MonoBehaviour
  {
    public ChanneledAttackSettings Settings;
    public ChanneledAttackFx ChanneledAttackFx;
    public Transform StartPoint;
    public Transform EndPoint;
    /// <summary>
    /// Monster is the effect source, with EnvironmentProducer.Instance used when it is null.
    /// TargetAffectable receives the effects and gives the far end for the stamina distance.
    /// </summary>
    public IAffectable Monster, TargetAffectable;
    
    [FormerlySerializedAs("RayHeight")]
    public float RayScanWidth = 0.1f;
    
    private bool _playing;
    /// <summary>
    /// Fixed non-alloc buffers cap each query at 16 affected-layer hits, 3 box-cast hits and 1
    /// redirect hit.
    /// </summary>
    private readonly RaycastHit2D[] _hits = new RaycastHit2D[16];
    private readonly RaycastHit2D[] _shieldHits = new RaycastHit2D[3];
    private readonly RaycastHit2D[] _redirectHits = new RaycastHit2D[1];

    private int _shieldLayerMask;
    private Coroutine _damageCoroutine;
    private bool _caughtByShield;
    private float _startTime;
    private float _speed;
    private Vector3 _targetPosition;
    private Vector3 _originPosition;
    /// <summary>
    /// Length the beam has grown to this frame, or float.MaxValue when TravelTime is 0. Redirected
    /// subtracts the distance to the shield circle from it to get the reflected length.
    /// </summary>
    private float _currentMaxDistance;
    
    private int _redirectMask;
    private bool _redirectBlocked;
    private Vector3 _beamLastPoint, _beamRedirectedPoint;
    private CursorShield _cursorShield;
    private RaycastHit2D _affectedHit;
    private Action _onFinished;
    private ContactFilter2D _contactBlockedFilter;
    /// <summary>
    /// Reused output buffer for the two line-circle crossings, so no array is allocated per frame.
    /// </summary>
    private Vector2[] _intersections = new[] {Vector2.zero, Vector2.zero};

    [Inject]
    private void Construct(CursorShield cursorShield) =>
      _cursorShield = cursorShield;

    private void Awake()
    {
      _shieldLayerMask = LayersTools.Mask("PlayerShield");
      // The reflected ray stops at the configured blocking layers, the player or the camera
      // boundaries.
      _redirectMask = LayersTools.Combine(Settings.RedirectSettings.BlockingLayers, "Player", "CameraBoundaries");
      // Includes triggers and both the shield and affected layers, so Blocked can tell whether the
      // shield or something else is nearer.
      _contactBlockedFilter = new ContactFilter2D
      {
        useTriggers = true,
        useLayerMask = true,
        layerMask = _shieldLayerMask | Settings.AffectedLayers
      };
    }

    private void Start() => ChanneledAttackFx.NonActivePhase();

    public void Anticipation() => 
      ChanneledAttackFx.AnticipationPhase(StartPoint.position);

    /// <summary>
    /// Snapshots the endpoints and start time. The beam starts growing on the next Update, but
    /// damage only starts after DamageDelay.
    /// </summary>
    public void PewPew(Action onFinished = null)
    {
      _originPosition = StartPoint.position;
      _targetPosition = EndPoint.position;
      _playing = true;
      _startTime = Time.time;
      _onFinished = onFinished;
      
      Delay.WithCoroutineFor(Settings.DamageDelay).Done(AfterAttackDelay);
      // Example: endpoints 6 apart with TravelTime 0.5 give speed 12, so the tip is 3 out after
      // 0.25 s. With TravelTime 0 this speed is never read, because
      // CalcLastPointBeforeInteractions takes its other branch.
      _speed = (_originPosition.XY() - _targetPosition.XY()).magnitude / Settings.TravelTime;
      
      ChanneledAttackFx.AttackStarted();
    }

    public void Stop()
    {
      _playing = false;
      StopAllCoroutines();
      if (_damageCoroutine != null)
      {
        StopCoroutine(_damageCoroutine);
        // Cleared so that the null check in AfterAttackDelay lets the next PewPew start a fresh
        // loop.
        _damageCoroutine = null;
      }
      
      ChanneledAttackFx.DeconstructionPhase();
      _onFinished?.Invoke();
    }

    private void AfterAttackDelay()
    {
      // Skips the start if the beam has stopped, a loop is already running or the object was
      // destroyed during the delay.
      if(_playing && _damageCoroutine == null && !this.IsDestroyedOrNull())
        _damageCoroutine = StartCoroutine(DamageTick());
    }

    /// <summary>
    /// The order matters. The tip is grown first, then the shield may cut or reflect it, and only
    /// an unshielded beam is cut at affected colliders, so the fx and damage see the final state.
    /// </summary>
    public void Update()
    {
      if (!_playing)
        return;
      if (ChanneledTimePassed())
      {
        Stop();
        return;
      }
      
      _originPosition = StartPoint.position;
      _targetPosition = EndPoint.position;
      
      CalcLastPointBeforeInteractions();

      _caughtByShield = InteractWithShield();
      if (!_caughtByShield)
        InteractWithAffectedLayers();

      NotifyFx();
    }

    /// <summary>
    /// True means the beam is caught, either blocked by the shield or reaching its reflection
    /// circle.
    /// </summary>
    private bool InteractWithShield()
    {
      if (_cursorShield.Holding)
      {       
        if(!Settings.RedirectSettings.Redirect)
          return Blocked(_originPosition, _beamLastPoint);
        else
        {
          return Redirected();
        }
      }
      return false;
    }

    /// <summary>
    /// Reset every frame so that DoEffect and the fx react only to a hit found this frame. On a
    /// hit, the tip moves to the first stored hit.
    /// </summary>
    private void InteractWithAffectedLayers()
    {
      _affectedHit = default;
      if(Physics2dVisualized.HorizontalScanLineCast(_originPosition, _beamLastPoint, RayScanWidth, _hits, 
        Settings.AffectedLayers, 0.1f) > 0)
      {
        _affectedHit = _hits[0];
        _beamLastPoint = _affectedHit.point;
      }
    }

    /// <summary>
    /// With TravelTime 0 the beam reaches EndPoint at once and has unlimited length for the
    /// reflection. Otherwise its length is speed times the time since PewPew.
    /// </summary>
    private void CalcLastPointBeforeInteractions()
    {
      if (Settings.TravelTime == 0)
      {
        _currentMaxDistance = float.MaxValue;
        _beamLastPoint = _targetPosition;
      }
      else
      {
        var travelledTime = Time.time - _startTime;
        var beamDirection = (_targetPosition - _originPosition);
        _currentMaxDistance = _speed * travelledTime;
        _beamLastPoint = _originPosition + beamDirection.normalized * _currentMaxDistance;
      }
    }

    private void NotifyFx()
    {
      if (_caughtByShield)
        NotifyFxShieldInteracted();
      else
        ChanneledAttackFx.Beam(_originPosition, _beamLastPoint, Vector3.zero, _affectedHit.collider != null, true, false);
    }

    /// <summary>
    /// When redirecting, the fx gets the deflection point as target and the reflected end as
    /// redirect, and shows the target fx only if the reflected ray hit something.
    /// </summary>
    private void NotifyFxShieldInteracted()
    {
      if(Settings.RedirectSettings.Redirect)
        ChanneledAttackFx.Beam(_originPosition, _beamRedirectedPoint, _beamLastPoint, _redirectBlocked, true, true);
      else
        ChanneledAttackFx.Beam(_originPosition, _beamLastPoint, Vector3.zero, true, true, false);
    }

    /// <summary>
    /// Example: TravelTime 0.5 and ChannelTime 3 stop the beam 3.5 s after PewPew.
    /// </summary>
    private bool ChanneledTimePassed() =>
      Time.time - _startTime - Settings.TravelTime >= Settings.ChannelTime;

    /// <summary>
    /// Runs until Stop. Each tick acts on whatever the flags from the latest Update say the beam
    /// touches.
    /// </summary>
    private System.Collections.IEnumerator DamageTick()
    {
      var waitForSeconds = new WaitForSeconds(Settings.DamagePeriod);
      while (true)
      {
        if (_caughtByShield)
        {
          BlockedOrRedirectedEffects();
        }
        else
        {
          DoEffect();
        }

        yield return waitForSeconds;
      }
    }

    /// <summary>
    /// Every shielded tick drains stamina, and the redirected effect is added only when the
    /// reflected ray hit something.
    /// </summary>
    private void BlockedOrRedirectedEffects()
    {
      if (_redirectBlocked)
        DoRedirectedEffect();
      DoStaminaDamage();
    }

    /// <summary>
    /// Uses a circle of ReflectionSphereSize around the shield, shifted by ReflectionSphereOffsetX.
    /// It takes the crossing nearer the origin, mirrors the beam about the radius there and spends
    /// the remaining length on the reflected ray. Returns false while the beam has not grown as far
    /// as the circle.
    /// </summary>
    private bool Redirected()
    {
      var sphereRadius = Settings.RedirectSettings.ReflectionSphereSize;
      var shieldPosition = _cursorShield.ShieldPosition;
      var shieldCenter = shieldPosition.XY();
      shieldCenter.x += Settings.RedirectSettings.ReflectionSphereOffsetX;
      
      var point1 = _originPosition.XY();
      var point2 = _targetPosition.XY();

      if (IntersectionPoint(point1,
            point2, shieldCenter, sphereRadius, _intersections))
      {
        // For example, crossings (1,0) and (3,0) seen from origin (0,0) give (1,0).
        var intersectionPoint =
          (point1 - _intersections[0]).SqrMagnitude() < (point1 - _intersections[1]).SqrMagnitude()
            ? _intersections[0]
            : _intersections[1];
        var reflectionMirrorAxis = intersectionPoint - shieldCenter;
        var beamVector = intersectionPoint - point1;
        var reflectVector =
          Vector2.Reflect(beamVector.normalized, reflectionMirrorAxis.normalized);

        // Example: a beam of length 5 with the crossing 3 away leaves 2 for the reflected ray.
        var distanceDelta = _currentMaxDistance - (point1 - intersectionPoint).magnitude;
        if (distanceDelta <= 0)
          return false;
        _redirectBlocked = Physics2D.RaycastNonAlloc(intersectionPoint, reflectVector, _redirectHits, distanceDelta, _redirectMask) > 0;
        // The drawn deflection point sits halfway in x between the shield and the crossing.
        var actualX = Mathf.Lerp(shieldPosition.x, intersectionPoint.x, 0.5f);
        _beamRedirectedPoint = new Vector3(actualX, intersectionPoint.y, _originPosition.z);
        // The reflected end is the ray hit, or else the crossing plus the leftover length capped
        // at 20 units.
        _beamLastPoint = _redirectBlocked
          ? (Vector3) _redirectHits[0].point
          : intersectionPoint + reflectVector.normalized * Mathf.Min(20f, distanceDelta);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Applied at the reflected ray's hit point with area 1, using the redirect mask as its layer
    /// mask.
    /// </summary>
    private void DoRedirectedEffect()
    {
      CreateEffectEntity.AsEffect(Repo.Effects.ImprintFor(Settings.RedirectSettings.EffectId), Monster, true,
          _beamLastPoint, 
          Settings.RedirectSettings.EffectValue)
        .ReplaceAoe(1f).ReplaceCustomLayerMask(_redirectMask);
    }

    /// <summary>
    /// Fires only when this frame's scan hit an affected collider. The effect goes to
    /// TargetAffectable, not to the collider that was hit. The element replacement is tied to
    /// EffectElement not being Unknown.
    /// </summary>
    private void DoEffect()
    {
      if(_affectedHit.collider == null)
        return;
      CreateEffectEntity.AsInitiatorEffect(Repo.Effects.ImprintFor(Settings.EffectId), Monster ?? EnvironmentProducer.Instance, TargetAffectable)
        .ReplaceEffectValue(Settings.EffectValue)
        .Do(x => x.ReplaceElement(Settings.EffectElement), Settings.EffectElement != global::Mechanics.Element.Unknown);
    }

    /// <summary>
    /// The value is the negated absolute value, so it always lowers stamina whatever sign
    /// StaminaDamage returns.
    /// </summary>
    private void DoStaminaDamage()
    {
      CreateEffectEntity.AsInitiatorEffect(Effects.Simple.StaminaChange(), Monster ?? EnvironmentProducer.Instance, TargetAffectable)
        .ReplaceEffectValue(-1 * Mathf.Abs(StaminaDamage()));
    }

    /// <summary>
    /// The Lerp parameter falls as the shield moves from the start point toward the target. A total
    /// of 10 with the shield 2 away gives 0.8, and a shield at the target gives 0.
    /// </summary>
    private float StaminaDamage()
    {
      var start = (Vector2) StartPoint.position;
      float totalDistance = (start - TargetAffectable.Appearance.transform.position.XY()).magnitude;
      
      float passedDistance = (start - _cursorShield.ShieldPosition.XY()).magnitude;
      return Settings.StaminaDamage.Lerp(1f - passedDistance / totalDistance);
    }

    /// <summary>
    /// Box casts a RayScanWidth square from origin to target. If the closest hit is on
    /// PlayerShield, the tip moves to BlockedPosition and true is returned. Otherwise the tip still
    /// moves there, but false lets the affected-layer scan run on the shortened beam.
    /// </summary>
    private bool Blocked(Vector3 origin, Vector3 target)
    {
      var bloxSize = new Vector2(RayScanWidth, RayScanWidth);
      var direction = target.XY() - origin.XY();
      var length = direction.magnitude;
      var numHits = 
        Physics2D.BoxCast(origin, bloxSize, 0f, direction.normalized, _contactBlockedFilter, _shieldHits, length);
      if(numHits == 0)
        return false;
      var closestShieldHit = ClosestHitToOrigin(_shieldHits, numHits);
      if(closestShieldHit.transform && 
         closestShieldHit.transform.gameObject.layer == LayerMask.NameToLayer("PlayerShield"))
      {
        _beamLastPoint = BlockedPosition();
        return true;
      }
      _beamLastPoint = BlockedPosition();
      return false;
    }

    /// <summary>
    /// Skips entries without a collider and keeps the smallest distance, returning default if none
    /// qualify. count limits the scan to the filled part of the buffer.
    /// </summary>
    private RaycastHit2D ClosestHitToOrigin(RaycastHit2D[] shieldHits, int count)
    {
      float minDistance = float.MaxValue;
      RaycastHit2D hit = default;
      for(int i=0; i<Math.Min(shieldHits.Length, count); i++)
      {
        var shieldHit = shieldHits[i];
        if(shieldHit.collider == null)
          continue;
        if (shieldHit.distance < minDistance)
        {
          hit = shieldHit;
          minDistance = shieldHit.distance;
        }
      }
      return hit;
    }

    /// <summary>
    /// Midpoint of the first stored hit's collider bounds centre and its contact point. For
    /// example, centre (2,0) and point (1,0) give (1.5,0).
    /// </summary>
    private Vector3 BlockedPosition() =>
      Vector3.Lerp(_shieldHits[0].collider.bounds.center, _shieldHits[0].point, 0.5f);

    /// <summary>
    /// Solves |p1 + mu(p2 - p1) - center|² = r² as a quadratic in mu. mu is unclamped, so crossings
    /// anywhere on the infinite line count, and it fails when p1 equals p2 or the line misses the
    /// circle. Example: p1 (0,0), p2 (4,0), centre (2,0), r 1 give a 16, b -16, c 3 and
    /// discriminant 64, so mu is 0.75 and 0.25, giving (3,0) and (1,0).
    /// </summary>
    private bool IntersectionPoint(Vector2 p1, Vector2 p2, Vector2 center, float radius, Vector2[] result)
    {

      var d = new Vector2 {x = p2.x - p1.x, y = p2.y - p1.y};
      float a = d.x * d.x + d.y * d.y;
      float b = 2 * (d.x * (p1.x - center.x) + d.y * (p1.y - center.y));
      float c = center.x * center.x + center.y * center.y;
      c += p1.x * p1.x + p1.y * p1.y;
      c -= 2 * (center.x * p1.x + center.y * p1.y);
      c -= radius * radius;
      var bb4ac = b * b - 4 * a * c;
      if (Mathf.Abs(a) < float.Epsilon || bb4ac < 0) 
      {
        return false;
      }

      var mu1 = (-b + Mathf.Sqrt(bb4ac)) / (2 * a);
      var mu2 = (-b - Mathf.Sqrt(bb4ac)) / (2 * a);
      result[0] = new Vector2(p1.x + mu1 * (p2.x - p1.x), p1.y + mu1 * (p2.y - p1.y));
      result[1] = new Vector2(p1.x + mu2 * (p2.x - p1.x), p1.y + mu2 * (p2.y - p1.y));
      return true;
    }

    /// <summary>
    /// Cancel is used instead of Stop, so destroying the object does not invoke the finish
    /// callback.
    /// </summary>
    protected void OnDestroy()
    {
      Cancel();
      ChanneledAttackFx = null;
    }

    /// <summary>
    /// Editor view of the reflection circle and its crossings, drawn only while shielded and
    /// playing.
    /// </summary>
    public void OnDrawGizmos()
    {
      if(!_caughtByShield || !_playing)
          return;
      var sphereRadius = Settings.RedirectSettings.ReflectionSphereSize;
      var shieldPosition = _cursorShield.ShieldPosition;
      var shieldCenter = (Vector2) shieldPosition;
      shieldCenter.x += Settings.RedirectSettings.ReflectionSphereOffsetX;
      
      Gizmos.color = new Color(0.7f, 0.5f, 0f);
      Gizmos.DrawWireSphere(shieldCenter, sphereRadius);

      var point1 = _originPosition.XY();
      var point2 = _targetPosition.XY();
      if (IntersectionPoint(point1,
            point2, shieldCenter, sphereRadius, _intersections))
      {
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(_intersections[0], 0.05f);
        Gizmos.DrawSphere(_intersections[1], 0.05f);
      }
    }

    /// <summary>
    /// Drops the finish callback before Stop, so the beam ends without notifying its caller.
    /// </summary>
    public void Cancel()
    {
      _onFinished = null;
      Stop();
    }
  }

  /// <summary>
  /// Fires the beam in step with a conductor cast. Act starts the cast, and the cast-point callback
  /// for CastIndex triggers PewPew.
  /// </summary>
  public class ChanneledAttackBehaviour : Assets.CodeBase.Gameplay.BehaviourModules.BehaviourModule
  {
    public int CastIndex = 1;
    public ChanneledAttack ChanneledAttack;
    public ChanneledAttackSettings Settings => ChanneledAttack.Settings;


    private void Awake() => 
      Priority = Assets.CodeBase.Gameplay.BehaviourModules.ActionPriority.High;

    public override bool IsReady() =>
      Parent.IsActive && !Player.IsDead && !Monster.State.IsStunned && !Monster.State.IsSilenced && CooldownIsUp();

    /// <summary>
    /// StartCast subscribes before StartCasting is called, so the callback raised by the cast is
    /// not missed.
    /// </summary>
    public override void Act()
    {
      ChanneledAttack.Anticipation();
      base.Act();
      StartCast();
      DecreasePriority();
      RewindupCooldown();
    }

    private void StartCast()
    {
      // Values outside 1 to 4 subscribe nothing, so StartBeam is not called for that cast.
      switch (CastIndex)
      {
        case 1:
          Conductor.Cast1PointCallback += StartBeam;
          break;
        case 2:
          Conductor.Cast2PointCallback += StartBeam;
          break;
        case 3:
          Conductor.Cast3PointCallback += StartBeam;
          break;
        case 4:
          Conductor.Cast4PointCallback += StartBeam;
          break;
      }

      Parent.Conductor.StartCasting(CastIndex);
    }

    public void SetCastIndex(int castIndex) =>
      CastIndex = castIndex;

    protected override void OnStart()
    {
      base.OnStart();
      ChanneledAttack.EndPoint = Player.Appearance.NailedFxParent();
      ChanneledAttack.TargetAffectable = Player;
      ChanneledAttack.Monster = Parent.Affectable;
      // Example: TotalTime 4 gives an action delay of 7.
      AfterActionDelay = Settings.TotalTime + 3;

      // An interruption cancels the beam, which also skips the EndCasting callback.
      Monster.Interrupted += Interrupt;
      
      ResetCooldown();
    }

    private void Interrupt() =>
      ChanneledAttack.Cancel();

    private void StartBeam()
    {
      // Unsubscribes itself so each Act fires once. CastIndex must still match the value used when
      // subscribing.
      switch (CastIndex)
      {
        case 1:
          Conductor.Cast1PointCallback -= StartBeam;
          break;
        case 2:
          Conductor.Cast2PointCallback -= StartBeam;
          break;
        case 3:
          Conductor.Cast3PointCallback -= StartBeam;
          break;
        case 4:
          Conductor.Cast4PointCallback -= StartBeam;
          break;
      }
      // EndCasting runs when the beam stops by time or by Stop, but not on Cancel.
      ChanneledAttack.PewPew(() => Conductor.EndCasting(CastIndex));
    }
  }

  /// <summary>
  /// Beam is called on every Update with the endpoints and three visibility flags, and the phase
  /// hooks default to doing nothing.
  /// </summary>
  public abstract class ChanneledAttackFx : Assets.CodeBase.View.Controllers.ControllerBase
  {
    public abstract void Beam(Vector3 origin, Vector3 target, Vector3 redirect, 
      bool targetFx, bool originFx, bool redirectedFx);

    public abstract void Cancel();
    
    public virtual void DeconstructionPhase() {}

    public virtual void AnticipationPhase(Vector3 position) {}
    
    public virtual void AttackStarted() {}
    
    public virtual void NonActivePhase() {}
  }
}
