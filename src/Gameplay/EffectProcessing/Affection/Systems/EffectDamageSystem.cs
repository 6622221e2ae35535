/*
 * Converts each buffered affection that carries damage, a producer and a target into a damage
 * entity, then spawns its fx and marks the affection finished for the EffectDamage stage.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Components;
using UnityEngine;
using CreateEntity = Assets.Entitas.CreateEntity;

namespace Gameplay.EffectProcessing.Affection.Systems
{
  public class EffectDamageSystem : BufferedExecuteSystem<AffectionEntity>
  {
    private readonly IGroup<AffectionEntity> _damageAffections;

    public EffectDamageSystem(AffectionContext affections) =>
      _damageAffections = affections.GetGroup(AffectionMatcher.AllOf(
          AffectionMatcher.AffectionId,
          AffectionMatcher.EffectDamage,
          AffectionMatcher.DamageDealt,
          AffectionMatcher.Producer,
          AffectionMatcher.Target));

    public override void Execute()
    {
      foreach (AffectionEntity affection in _damageAffections.GetEntities(Buffer))
      {
        // Affections on a dead target create no damage and no fx, but they are still marked
        // finished below.
        if (!affection.Target.IsDead)
        {
          // Missing optional parts fall back: position to the target's appearance position,
          // element to Physical and origin to Melee. The immunity-ignore and hidden-value flags
          // are copied onto the new damage entity.
          CreateEntity.
            AsDamage(affection.DamageDealt, affection.hasWorldPosition
              ? affection.WorldPosition
              : TargetPosition(affection), affection.hasElement
              ? affection.Element
              : global::Mechanics.Element.Physical, affection.hasOrigin
              ? affection.Origin
              : global::Mechanics.DamageOrigin.Melee, affection.Producer, affection.Target, affection.isPure,
              affection.isBlowUpIfLethal, affection.isElectric)
            .With(x => x.isImmunityIgnored = affection.isImmunityIgnored)
            .With(x => x.isValueHidden = affection.isValueHidden);
          affection.CreateFx();
        }

        affection.AsFinished(AffectionExecution.Order.EffectDamage);
      }
    }
    
    /// <summary>
    /// A target with no appearance gives Vector3.zero as the damage position.
    /// </summary>
    private static Vector3 TargetPosition(AffectionEntity affection) =>
      affection.Target.Appearance?.transform.position ?? Vector3.zero;
  }
}
