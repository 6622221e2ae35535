/*
 * Declares the Entitas components that describe effects and their links to attacks, affections and
 * targets, plus extension methods that query them. Effects, attacks and affections are tied
 * together by integer ids. EffectId, AttackId and AoeAffectionId are primary indices on effect
 * entities, while the matching Link components are plain entity indices, so many linked entities
 * can be found from one id. AoE effects share a group entity whose AoeSiblings list names every
 * sibling effect, and the sibling helpers all go through that list. The status queries read index
 * lookups on the shared effect context and scan the returned sets for the first match.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.Gameplay.EffectProcessing;
using Entitas;
using Common.EntityIndices;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing.Affection;
using Infrastructure;
using Infrastructure.EntitySerialization.ComponentSerialization;
using JetBrains.Annotations;
using Mechanics;
using UnityEngine;

namespace Gameplay.EffectProcessing.Common
{
  /// <summary>
  /// Serves only as a container: it has no members of its own, and the components below are nested
  /// in it.
  /// </summary>
  public class EffectComponents
  {
    [Effect]
    public class EffectId : ISavedComponent
    {
      /// <summary>
      /// Primary index, so GetEntityWithEffectId in the helpers below resolves an id to exactly one
      /// effect entity or none.
      /// </summary>
      [PrimaryEntityIndex]
      public int Value;

      [UsedImplicitly]
      public EffectId()
      {
      }
    }

    /// <summary>
    /// Indexed and present on the effect, affection and game contexts, so entities of all three can
    /// be gathered by the id of the effect they belong to; Affections(int) queries it on the
    /// affection context.
    /// </summary>
    [Effect, Affection, Game]
    public class EffectLink : ISavedComponent
    {
      [EntityIndex]
      public int Id;

      [UsedImplicitly]
      public EffectLink()
      {
      }
    }

    [Effect]
    public class AttackId : ISavedComponent
    {
      [PrimaryEntityIndex]
      public int Value;

      [UsedImplicitly]
      public AttackId()
      {
      }
    }

    /// <summary>
    /// Links an effect or affection back to the effect entity holding the matching AttackId.
    /// </summary>
    [Effect, Affection]
    public class AttackLink : ISavedComponent
    {
      [EntityIndex]
      public int Id;

      [UsedImplicitly]
      public AttackLink()
      {
      }
    }

    [Effect, Attack, Affection, Game]
    public class Producer : ISavedComponent
    {
      /// <summary>
      /// Indexed by the producing IAffectable, so everything produced by one source can be looked
      /// up in each of the four contexts; the fourth Status overload compares it by reference.
      /// </summary>
      [EntityIndex]
      public IAffectable Value;

      [UsedImplicitly]
      public Producer()
      {
      }
    }

    [Effect, Attack, Affection, Game]
    public class Target : ISavedComponent
    {
      /// <summary>
      /// Indexed like Producer; the target's Appearance supplies the fallback position for CreateFx
      /// and the parent for CreateAttachedFx.
      /// </summary>
      [EntityIndex]
      public IAffectable Value;

      [UsedImplicitly]
      public Target()
      {
      }
    }

    [Effect]
    public class Initiator : ISavedComponent
    {
      [UsedImplicitly]
      public Initiator()
      {
      }
    }

    /// <summary>
    /// Flag read by AoeFullyAffected: every sibling of an AoE group needs it before the group
    /// counts as fully affected.
    /// </summary>
    [Effect]
    public class AffectedAsInitiator : ISavedComponent
    {
      [UsedImplicitly]
      public AffectedAsInitiator()
      {
      }
    }

    [Effect]
    public class Affected : ISavedComponent
    {
      [UsedImplicitly]
      public Affected()
      {
      }
    }

    [Effect, Affection]
    public class SpawningNewSupressed : ISavedComponent
    {
      [UsedImplicitly]
      public SpawningNewSupressed()
      {
      }
    }

    [Effect]
    public class RemainReadyAfterProcessed : ISavedComponent
    {
      [UsedImplicitly]
      public RemainReadyAfterProcessed()
      {
      }
    }

    [Effect]
    public class Aoe : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public Aoe()
      {
      }
    }

    [Effect]
    public class OriginEffectAoe : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public OriginEffectAoe()
      {
      }
    }

    [Effect]
    public class CustomLayerMask : ISavedComponent
    {
      [UsedImplicitly]
      public int Value;

      [UsedImplicitly]
      public CustomLayerMask()
      {
      }
    }

    /// <summary>
    /// Primary index on the group entity of an AoE; AoeSiblingIds reaches the group's AoeSiblings
    /// through this id.
    /// </summary>
    [Effect]
    public class AoeAffectionId : ISavedComponent
    {
      [PrimaryEntityIndex]
      public int Value;

      [UsedImplicitly]
      public AoeAffectionId()
      {
      }
    }

    [Effect, Affection]
    public class AoeAffectionLink : ISavedComponent
    {
      /// <summary>
      /// Points each sibling effect at its AoE group entity; AoeSiblingIds requires this component
      /// on the effect it is called on.
      /// </summary>
      [EntityIndex]
      public int Id;

      [UsedImplicitly]
      public AoeAffectionLink()
      {
      }
    }

    [Effect]
    public class AoeSiblings : ISavedComponent
    {
      /// <summary>
      /// Effect ids of every effect in the AoE group, read by AoeSiblingIds and everything built on
      /// it.
      /// </summary>
      [UsedImplicitly]
      public List<int> Value;

      [UsedImplicitly]
      public AoeSiblings()
      {
      }
    }

    [Effect]
    public class AoeSiblingAffections : ISavedComponent
    {
      [UsedImplicitly]
      public List<int> Value;

      [UsedImplicitly]
      public AoeSiblingAffections()
      {
      }
    }

    /// <summary>
    /// Holds a delegate and implements IComponent rather than ISavedComponent, unlike the
    /// components around it; Affect below is declared the same way.
    /// </summary>
    [Effect] public class PrerequisitesSatisfied : IComponent
    {
      public PrerequisitesSatisfiedFunc Value;

      [UsedImplicitly]
      public PrerequisitesSatisfied()
      {
      }
    }

    [Effect] public class Affect : IComponent
    {
      public AffectFunc Value;

      [UsedImplicitly]
      public Affect()
      {
      }
    }

    [Effect]
    public class Targeting : ISavedComponent
    {
      [UsedImplicitly]
      public EffectTargeting Value;

      [UsedImplicitly]
      public Targeting()
      {
      }
    }

    [Effect, Affection]
    public class EffectValue : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public EffectValue()
      {
      }
    }

    [Effect, Affection]
    public class SecondaryValue : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public SecondaryValue()
      {
      }
    }

    [Effect, Affection]
    public class Kind : ISavedComponent
    {
      [UsedImplicitly]
      public EffectKind Value;

      [UsedImplicitly]
      public Kind()
      {
      }
    }

    [Effect, Affection]
    public class Prototype : ISavedComponent
    {
      [UsedImplicitly]
      public EffectTypeId Value;

      [UsedImplicitly]
      public Prototype()
      {
      }
    }

    [Effect]
    public class ApplierPrototypeId : ISavedComponent
    {
      [UsedImplicitly]
      public EffectTypeId Value;

      [UsedImplicitly]
      public ApplierPrototypeId()
      {
      }
    }

    [Effect, Affection]
    public class AppliedEffect : ISavedComponent
    {
      [UsedImplicitly]
      public AppliedEffect()
      {
      }
    }

    [Effect]
    public class Duration : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public Duration()
      {
      }
    }
    
    [Effect]
    public class TimeLeft : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public TimeLeft()
      {
      }
    }

    [Effect]
    public class Permanent : ISavedComponent
    {
      [UsedImplicitly]
      public Permanent()
      {
      }
    }

    [Effect]
    public class IconHidden : ISavedComponent
    {
      [UsedImplicitly]
      public IconHidden()
      {
      }
    }

    [Effect, Game]
    public class Period : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public Period()
      {
      }
    }
    
    [Effect, Game]
    public class TimeSinceLastTick : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public TimeSinceLastTick()
      {
      }
    }

    [Effect]
    public class Unapplied : ISavedComponent
    {
      [UsedImplicitly]
      public Unapplied()
      {
      }
    }

    [Effect]
    public class OnTargetDiedEffects : ISavedComponent
    {
      [UsedImplicitly]
      public List<EffectParams> Value;

      [UsedImplicitly]
      public OnTargetDiedEffects()
      {
      }
    }

    [Effect]
    public class ValueAmplification : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public ValueAmplification()
      {
      }
    }

    [Effect]
    public class Absorbed : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public Absorbed()
      {
      }
    }

    [Effect]
    public class MaxAbsorbed : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public MaxAbsorbed()
      {
      }
    }

    [Effect]
    public class Buildup : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public Buildup()
      {
      }
    }

    [Effect]
    public class BuildupTickValue : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public BuildupTickValue()
      {
      }
    }

    [Effect]
    public class BuildupMax : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public BuildupMax()
      {
      }
    }

    [Effect]
    public class InitialBuildup : ISavedComponent
    {
      [UsedImplicitly]
      public float Value;

      [UsedImplicitly]
      public InitialBuildup()
      {
      }
    }

    [Effect]
    public class FullBuildupEffects : ISavedComponent
    {
      [UsedImplicitly]
      public List<EffectParams> Value;

      [UsedImplicitly]
      public FullBuildupEffects()
      {
      }
    }

    [Effect]
    public class Reversible : ISavedComponent
    {
      [UsedImplicitly]
      public Reversible()
      {
      }
    }

    [Effect]
    public class ReversalEffects : ISavedComponent
    {
      [UsedImplicitly]
      public List<EffectParams> Value;

      [UsedImplicitly]
      public ReversalEffects()
      {
      }
    }

    [Effect]
    public class ReversalStatusStays : ISavedComponent
    {
      [UsedImplicitly]
      public ReversalStatusStays()
      {
      }
    }

    /// <summary>
    /// This and the following components declare no constructor, so they rely on the implicit
    /// public parameterless one.
    /// </summary>
    [Effect] public class AppliedStatus : ISavedComponent
    {
      [UsedImplicitly]
      public EffectDescription Value;
    }

    [Effect]
    public class OnAttackEffectComponent : ISavedComponent
    {
      [UsedImplicitly]
      public OnAttackEffectDescription Value;
    }

    [Effect]
    public class UnappliedEffectId : ISavedComponent
    {
      [UsedImplicitly]
      public int Value;
    }

    [Effect]
    public class StatusApplyFailedReason : ISavedComponent
    {
      [UsedImplicitly]
      public StatusFailedReason Value;
    }

    [Effect]
    [Affection]
    public class Category : ISavedComponent
    {
      [UsedImplicitly]
      public CodeBase.StaticData.Repositories.Effects.EffectCategory Value;
    }

    [Effect] public class IconPath : ISavedComponent
    {
      [UsedImplicitly]
      public string Value;
    }

    [Effect]
    public class AccompanyingEnchantId : ISavedComponent
    {
      [UsedImplicitly]
      public EffectTypeId Value;
    }


    /// <summary>
    /// Has no fields, so Entitas generates a flag for it, as with AffectingWithoutTarget below.
    /// </summary>
    [Effect, Affection]
    public class Percentage : ISavedComponent
    {
    }
    
    [Effect]
    public class AffectingWithoutTarget : ISavedComponent
    {
    }
  }

  public static class EffectEntityExtensions
  {
    /// <summary>
    /// Both accessors read Contexts.sharedInstance on every call, so the helpers always work on the
    /// shared contexts rather than on one passed in.
    /// </summary>
    private static EffectContext EffectContext() =>
      Contexts.sharedInstance.effect;

    private static AffectionContext AffectionContext() =>
      Contexts.sharedInstance.affection;


    /// <summary>
    /// Add fails in Entitas if the entity already has an EffectId, so this is meant for fresh
    /// entities; each call takes a new id from Identifiers.Next for the Effect identity.
    /// </summary>
    public static EffectEntity WithNewEffectId(this EffectEntity effect) =>
      effect.AddEffectId(Identifiers.Next(global::Infrastructure.Identifiers.Identity.Effect));

    public static EffectEntity WithNewAoeAffectionId(this EffectEntity aoeAffection) =>
      aoeAffection.AddAoeAffectionId(Identifiers.Next(global::Infrastructure.Identifiers.Identity.AoeAffection));

    /// <summary>
    /// Uses Replace rather than Add, so an entity that already has an AttackId gets a new one
    /// instead of an error.
    /// </summary>
    public static EffectEntity WithNewAttackId(this EffectEntity attack) =>
      attack.ReplaceAttackId(Identifiers.Next(global::Infrastructure.Identifiers.Identity.Strike));


    public static IEnumerable<AffectionEntity> Affections(this EffectEntity effect) =>
      Affections(effect.EffectId);

    public static int AoeSiblingCount(this EffectEntity effect) =>
      effect.AoeSiblingIds().Count;

    /// <summary>
    /// Goes from the effect's aoeAffectionLink to the group entity with that AoeAffectionId and
    /// returns its AoeSiblings list. The effect must have the link and the group entity must exist,
    /// because the lookup result is dereferenced directly.
    /// </summary>
    public static List<int> AoeSiblingIds(this EffectEntity effect) =>
      EffectContext().GetEntityWithAoeAffectionId(effect.aoeAffectionLink.Id).AoeSiblings;

    /// <summary>
    /// Flattens the affections of every sibling effect id into one sequence, using the int
    /// Affections overload as the collection selector. Example: siblings [4, 9], where effect 4 has
    /// two affections and effect 9 has one, yield three affections.
    /// </summary>
    public static IEnumerable<AffectionEntity> AoeSiblingAffections(this EffectEntity effect) =>
      effect.AoeSiblingIds().SelectMany(Affections, (_, affection) => affection);

    public static IEnumerable<EffectEntity> AoeSiblings(this EffectEntity effect) =>
      effect.AoeSiblingIds().Select(siblingId => EffectContext().GetEntityWithEffectId(siblingId));

    /// <summary>
    /// ToList materializes the siblings before All checks each one for AffectedAsInitiator.
    /// Example: siblings 5, 6 and 7 with only 5 and 6 flagged give false; an empty sibling list
    /// gives true.
    /// </summary>
    public static bool AoeFullyAffected(this EffectEntity entity) =>
      entity.AoeSiblings().ToList().All(x => x.isAffectedAsInitiator);

    /// <summary>
    /// Looks up affection entities by EffectLink and keeps only those that have an AffectionId, so
    /// linked affection entities without an id are skipped.
    /// </summary>
    public static IEnumerable<AffectionEntity> Affections(this int effectId) =>
      AffectionContext().GetEntitiesWithEffectLink(effectId).Where(a => a.hasAffectionId);


    public static HashSet<EffectEntity> AllReversibleStatuses(this IAffectable target) =>
      EffectContext().GetAllReversibleStatuses(target);

    public static HashSet<EffectEntity> AllStatuses(this IAffectable target) =>
      EffectContext().GetAllStatusesOn(target);

    /// <summary>
    /// Filters all statuses on the target, including permanent ones, to those whose Prototype
    /// equals the given type.
    /// </summary>
    public static IEnumerable<EffectEntity> AllStatuses(this IAffectable target, EffectTypeId prototypeId) =>
      target.AllStatuses().Where(x => x.Prototype == prototypeId);


    public static HashSet<EffectEntity> ActiveStatuses(this IAffectable target) =>
      EffectContext().GetActiveStatusesOn(target);

    public static HashSet<EffectEntity> ActiveTimedStatuses(this IAffectable target) =>
      EffectContext().GetActiveTimedStatusesOn(target);

    public static HashSet<EffectEntity> ActiveBuildupStatuses(this IAffectable target) =>
      EffectContext().GetActiveBuildupStatusesOn(target);

    public static HashSet<EffectEntity> ActiveOnAttackEffectStatuses(this IAffectable target) =>
      EffectContext().GetActiveOnAttackEffectStatusesOn(target);


    /// <summary>
    /// Returns the first status of the kind in the set's enumeration order, or null if there is
    /// none; with excludePermanent set, permanent statuses are passed over. The following overloads
    /// use the same pattern with different match rules.
    /// </summary>
    public static EffectEntity Status(this IAffectable target, EffectKind kind,
      bool excludePermanent = false)
    {
      foreach (EffectEntity status in target.AllStatuses())
        if ((!excludePermanent || !status.isPermanent) && status.Kind == kind)
          return status;

      return null;
    }

    public static EffectEntity Status(this IAffectable target, EffectTypeId typeId,
      bool excludePermanent = false)
    {
      foreach (EffectEntity status in target.AllStatuses())
        if ((!excludePermanent || !status.isPermanent) && status.Prototype == typeId)
          return status;

      return null;
    }

    /// <summary>
    /// Matches both type and applier type; a status without an ApplierPrototypeId is skipped before
    /// the comparison is made.
    /// </summary>
    public static EffectEntity Status(this IAffectable target, EffectTypeId typeId, EffectTypeId appliedBy,
      bool excludePermanent = false)
    {
      foreach (EffectEntity status in target.AllStatuses())
        if ((!excludePermanent || !status.isPermanent) && status.Prototype == typeId && status.hasApplierPrototypeId && status.ApplierPrototypeId == appliedBy)
          return status;

      return null;
    }
    
    /// <summary>
    /// Matches the prototype and requires the status's Producer to be the very same instance as
    /// appliedBy. It also requires an ApplierPrototypeId component to be present, though its value
    /// is not compared.
    /// </summary>
    public static EffectEntity Status(this IAffectable target, EffectTypeId typeId, IAffectable appliedBy,
      bool excludePermanent = false)
    {
      foreach (EffectEntity status in target.AllStatuses())
        if ((!excludePermanent || !status.isPermanent) && status.Prototype == typeId && status.hasApplierPrototypeId && ReferenceEquals(status.Producer, appliedBy))
          return status;

      return null;
    }

    public static bool HasStatus(this IAffectable target, EffectTypeId typeId) =>
      target.Status(typeId) != null;

    /// <summary>
    /// True when any status's Prototype is among typeIds; with no typeIds passed, the result is
    /// false.
    /// </summary>
    public static bool HasAnyOfStatuses(this IAffectable target, params EffectTypeId[] typeIds) =>
      target.AllStatuses().Any(x=> typeIds.Contains(x.Prototype));

    /// <summary>
    /// Resolves to the overload that takes an EffectTypeId applier, with excludePermanent left
    /// false.
    /// </summary>
    public static bool HasStatus(this IAffectable target, EffectTypeId typeId, EffectTypeId appliedBy) =>
      target.Status(typeId, appliedBy) != null;

    /// <summary>
    /// Counts permanent statuses too, since it has no excludePermanent option.
    /// </summary>
    public static bool HasStatusOfKind(this IAffectable target, EffectKind kind)
    {
      foreach (EffectEntity status in target.AllStatuses())
        if (status.Kind == kind)
          return true;

      return false;
    }


    /// <summary>
    /// Works like the affection version: returns the effect unchanged when it has no FxPrefabPath,
    /// otherwise spawns the prefab at WorldPosition or, failing that, at the target's Appearance
    /// position.
    /// </summary>
    public static EffectEntity CreateFx(this EffectEntity effect)
    {
      if (!effect.hasFxPrefabPath)
        return effect;

      Vector2 position = effect.hasWorldPosition ? effect.WorldPosition : effect.Target.Appearance.transform.position;
      CreateEntity.AsEffectFx(effect.FxPrefabPath, position);

      return effect;
    }
    
    /// <summary>
    /// Unlike CreateFx, this returns the created fx entity, or null when there is no prefab path,
    /// and binds the fx to the target's Appearance; the effect's NailedPointIgnored flag is copied
    /// onto the new fx.
    /// </summary>
    public static GameEntity CreateAttachedFx(this EffectEntity appliedEffect)
    {
      if (!appliedEffect.hasFxPrefabPath)
        return null;

      return CreateEntity.AsAttachedFx(appliedEffect.FxPrefabPath, appliedEffect.Target.Appearance)
        .With(fx => fx.isNailedPointIgnored = appliedEffect.isNailedPointIgnored);
    }
  }
}
