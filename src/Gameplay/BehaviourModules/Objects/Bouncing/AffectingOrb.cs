/*
 * Periodically strikes one random collider near the orb. FixedUpdate limits pulses by Interval and
 * queries a circle on DamagingLayer. DoEffect then maps the chosen collider back to a game entity
 * through the group of entities that carry both HitDetector and Affectable. For a matched target,
 * every EffectDescription becomes an effect entity credited to the producer, and an OrbLightning
 * is spawned to follow from the orb to the target. An owner may call SetProducer; until then
 * effects are attributed to EnvironmentProducer.Instance.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using CodeBase.Gameplay.Common.Behaviours;
using Entitas;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Sirenix.OdinInspector;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Bouncing
{
  public class AffectingOrb : SerializedMonoBehaviour, ISetProducer
  {
    public List<EffectDescription> Effects;
    public LayerMask DamagingLayer;
    private Vector2 _lastFramePosition;
    public float Radius = 1;
    public OrbLightning LightningPrefab;
    public float Interval;
    private float _lastEmitTime;
    /// <summary>
    /// Fixed buffer of ten, so at most ten overlapping colliders are considered per pulse and no
    /// array is allocated each step.
    /// </summary>
    private readonly Collider2D[] _resultHits = new Collider2D[10];
    private IGroup<GameEntity> _targets;
    private IAffectable _producer;
    /// <summary>
    /// Falls back to the shared environment producer while no producer has been set, or after it
    /// was set to null.
    /// </summary>
    private IAffectable Producer => _producer ?? EnvironmentProducer.Instance;
    
    [Inject]
    private void Construct(GameContext gameContext)
    {
      _targets = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.HitDetector, GameMatcher.Affectable));
      _lastFramePosition = transform.position;
    }

    public void SetProducer(IAffectable producer) => 
      _producer = producer;

    private void OnEnable() => 
      _lastFramePosition = transform.position;

    private void FixedUpdate()
    {
      // Example: with Interval 0.5 and the last pulse at 10.0, the method returns at 10.3 and runs
      // at 10.5; an Interval of 0 lets it run on every physics step.
      if (Assets.CodeBase.Common.Game.Time.Current - _lastEmitTime < Interval)
        return;
      
      Vector2 position = transform.position;
      // The circle is centred on the position saved at the previous pulse (or at injection or
      // enable), not on the current position.
      int hitsCount = Physics2D.OverlapCircleNonAlloc(_lastFramePosition, Radius, _resultHits, DamagingLayer.value);
      
      if (hitsCount > 0)
        DoEffect(_resultHits[UnityEngine.Random.Range(0, hitsCount)]);

      _lastFramePosition = position;
      // The pulse time is stamped even when nothing was hit, so an empty pulse still costs a full
      // Interval.
      _lastEmitTime = Assets.CodeBase.Common.Game.Time.Current;
    }

    private void DoEffect(Collider2D collider)
    {
      IAffectable target = FindAffectable(collider);

      if (target == null)
        return;

      ApplyEffects(target);
      // The lightning is created only after a target is found and its effects are queued; an
      // unmatched collider spawns nothing.
      OrbLightning lightning = Injected.Instantiate(LightningPrefab);
      lightning.ActivateGameObject();
      lightning.Follow(transform, target);
    }

    private void ApplyEffects(IAffectable target)
    {
      if (Effects.IsNullOrEmpty())
        return;

      foreach (EffectDescription effect in Effects) 
        CreateEffectEntity.AsEffect(effect, Producer, target);
    }

    /// <summary>
    /// Linear search over the entity group, comparing collider references. It returns null when the
    /// collider belongs to no affectable entity, and DoEffect then does nothing.
    /// </summary>
    private IAffectable FindAffectable(Collider2D collider)
    {
      foreach (GameEntity entity in _targets) 
        if (entity.hitDetector.Collider == collider)
          return entity.affectable.Value;

      return null;
    }
  }
}
