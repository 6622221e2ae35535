/*
 * Projectile that applies its effects to each affectable it passes and draws a lightning bolt to
 * it. Each physics step it overlaps a circle at the previous step's position and skips colliders
 * already in that circle then. It resolves the rest to affectables through the Entitas group of
 * hit-detector entities. Each effect is applied with the set producer, or EnvironmentProducer when
 * none is set. A target is affected on entry only, and one that leaves for a step and returns is
 * hit again.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using CodeBase.Gameplay.Common.Behaviours;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Sirenix.OdinInspector;
using Entitas;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Bouncing
{
  public class PassingProjectile : SerializedMonoBehaviour, ISetProducer
  {
    public float Radius = 1f;
    public List<EffectDescription> Effects;
    public LayerMask DamagingLayer;
    private Vector2 _lastFramePosition;
    private readonly HashSet<Collider2D> _lastFrameColliders = new HashSet<Collider2D>();
    /// <summary>
    /// At most ten hits per step are read; further overlaps in that step are not reported.
    /// </summary>
    private readonly Collider2D[] _resultHits = new Collider2D[10];
    public OrbLightning LightningPrefab;
    private IGroup<GameEntity> _targets;
    private IAffectable _producer;
    private IAffectable Producer => _producer ?? EnvironmentProducer.Instance;
    
    /// <summary>
    /// Called through Zenject injection, which supplies the group of entities having both
    /// HitDetector and Affectable.
    /// </summary>
    [Inject]
    private void Construct(GameContext gameContext)
    {
      _targets = gameContext.GetGroup(GameMatcher
        .AllOf(GameMatcher.HitDetector, GameMatcher.Affectable));
      _lastFramePosition = gameObject.transform.position;
    }
    
    public void SetProducer(IAffectable producer)
    {
      _producer = producer;
    }

    /// <summary>
    /// Resetting on enable keeps a re-enabled projectile from sampling its old position.
    /// </summary>
    private void OnEnable()
    {
      _lastFramePosition = gameObject.transform.position;
    }
    
    private void FixedUpdate()
    {
      var currentPosition = (Vector2) gameObject.transform.position;
      int hitCount = Physics2D.OverlapCircleNonAlloc(_lastFramePosition, 
        Radius, _resultHits, DamagingLayer.value);
      for (int i = 0; i < hitCount; i++)
      {
        if (AlreadyHit(_resultHits[i]))
        {
          continue;
        }
        DoEffect(_resultHits[i]);
      }
      // The set is rebuilt from this step's hits, so only the immediately previous step counts as
      // already hit.
      _lastFrameColliders.Clear();
      for (int i = 0; i < hitCount; i++)
      {
        _lastFrameColliders.Add(_resultHits[i]);
      }
      _lastFramePosition = currentPosition;
    }
      
    private void DoEffect(Collider2D collider)
    {
      IAffectable affectable = FindAffectable(collider);
      if (affectable == null)
      {
        return;
      }
      ApplyEffects(affectable);
      // Each new hit gets its own bolt from this projectile to the target.
      OrbLightning lightning = Injected.Instantiate(LightningPrefab);
      lightning.ActivateGameObject();
      lightning.Follow(transform, affectable);
    }

    private void ApplyEffects(IAffectable target)
    {
      if (Effects.IsNullOrEmpty())
      {
        return;
      }
      foreach (EffectDescription effect in Effects)
      {
        CreateEffectEntity.AsEffect(effect, Producer, target, true);
      }
    }

    /// <summary>
    /// Linear scan that returns null for colliders not owned by an affectable entity, which
    /// DoEffect then skips.
    /// </summary>
    private IAffectable FindAffectable(Collider2D collider)
    {
      foreach (GameEntity affectable in _targets)
      {
        if (affectable.hitDetector.Collider == collider)
        {
          return affectable.affectable.Value;
        }
      }
      return null;
    }
      
    private bool AlreadyHit(Collider2D collider)
    {
      return _lastFrameColliders.Contains(collider);
    }
  }
}
