/*
 * Builds Entitas effect entities in the shared effect context from several sources: an effect
 * imprint, a data-driven description, a parameter set, an attack or a parry. Every path starts
 * from Empty(), gives the entity a fresh effect id and then chains conditional component adds. The
 * imprint builder is the base. The description and parameter overloads call it and then replace
 * imprint values with their own when those are set. The position and value overloads wrap those
 * again. Damage effects carry an Affect callback that, when it runs, creates an affection entity
 * and flags the linked attack as having dealt damage.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Entities;
using Assets.CodeBase.Gameplay.GameManagement;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Common.Extensions;
using CodeBase.Gameplay.EffectProcessing;
using CodeBase.StaticData.Repositories.Effects;
using CodeBase.Gameplay.Mechanics;
using DesperateDevs.Utils;
using Entitas;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Gameplay.EffectProcessing.StatusEffects;
using Mechanics;
using UnityEngine;

namespace Gameplay.EffectProcessing.Common
{
  /// <summary>
  /// Static factory; its methods return the new entity so callers can keep chaining components onto
  /// it.
  /// </summary>
  public static class CreateEffectEntity
  {
    /// <summary>
    /// Each accessor reads Contexts.sharedInstance on every call instead of caching the context.
    /// </summary>
    private static EffectContext EffectContext() =>
      Contexts.sharedInstance.effect;

    private static AffectionContext AffectionContext() =>
      Contexts.sharedInstance.affection;

    /// <summary>
    /// Used by the damage Affect callback to find the attack entity by id when the callback runs.
    /// </summary>
    private static AttackContext AttackContext() =>
      Contexts.sharedInstance.attack;

    /// <summary>
    /// Creates a bare entity with no id or components; the other factories add an effect id
    /// themselves, and AsEffectApplyFailed adds none.
    /// </summary>
    public static EffectEntity Empty() =>
      Contexts.sharedInstance.effect.CreateEntity();

    /// <summary>
    /// A parry has no Kind or Targeting component. Its prerequisites always pass and its Affect
    /// produces no affection, only the processed id.
    /// </summary>
    public static EffectEntity AsParry(
      IAffectable parrier,
      IAffectable target) =>
      Empty()
        .WithNewEffectId()
        .AddProducer(parrier)
        .AddTarget(target)
        .WithNoPrerequisites()
        .WithNoAffection()
        .AddCategory(EffectCategory.Unknown)
        .AddElement(Element.Physical)
        .With(x => x.isParry = true)
        .With(x => x.isInitiator = true);

    /// <summary>
    /// Damage effects skip the imprint repository and build every component directly. The default
    /// attackId of int.MinValue stands for "no attack". Only a positive id gets an AttackLink, so 0
    /// and negative ids get none.
    /// </summary>
    public static EffectEntity AsDamageEffect(
      float value,
      Vector2 worldPos,
      Element element,
      DamageOrigin origin,
      IAffectable producer,
      IAffectable target,
      int attackId = int.MinValue,
      bool canBlowUp = false) =>
      Empty()
        .WithNewEffectId()
        .AddDamage(value)
        .AddTargeting(EffectTargeting.SetsExternally)
        .AddWorldPosition(worldPos)
        .AddKind(EffectKind.Damage)
        .AddCategory(EffectCategory.Negative)
        .AddOrigin(origin)
        .AddElement(element)
        .AddProducer(producer)
        .AddTarget(target)
        .WithNoPrerequisites()
        .With(x => x.isInitiator = true)
        .AddAffect((self, affections, initiator, initiatorAffections) =>
        {
          // The affection's DamageDealt reads self.Damage when the callback runs, not the value
          // captured here. A Damage component replaced before processing is therefore what gets
          // dealt. ReplaceElement is used because AsAffectionOf may already have set an element.
          CreateAffectionEntity
            .AsAffectionOf(self)
            .AddWorldPosition(worldPos)
            .AddKind(EffectKind.Damage)
            .AddOrigin(origin)
            .ReplaceElement(element)
            .AddProducer(producer)
            .AddTarget(target)
            .AddDamageDealt(self.Damage)
            .With(x => x.AddAttackLink(attackId), when: attackId > 0)
            .With(x => x.isBlowUpIfLethal = canBlowUp)
            .isEffectDamage = true;

          // This lookup runs for any attackId, including the default. When no attack entity has
          // that id, the null-conditional skips setting isDealtDamage.
          AttackContext().GetEntityWithId(attackId)?.With(a => a.isDealtDamage = true);
          // Returns a one-element list holding this effect's own id marked processed.
          // WithNoAffection returns the same shape.
          return self.EffectId.AsProcessed().AsList();
        });

    /// <summary>
    /// Copies the attack's fields. attack.Id becomes attackId, so the affection is linked to the
    /// attack only when that id is positive.
    /// </summary>
    public static EffectEntity AsDamageEffect(AttackEntity attack, IAffectable target) =>
      AsDamageEffect(
        attack.Damage,
        attack.WorldPosition,
        attack.Element,
        attack.Origin,
        attack.Producer,
        target,
        attack.Id,
        attack.isBlowUpIfLethal);

    /// <summary>
    /// Extension form of the imprint builder that always marks the effect as an initiator.
    /// </summary>
    public static EffectEntity AsInitiatorEffect(
      this EffectImprint imprint,
      IAffectable producer,
      IAffectable target) =>
      AsEffect(
        imprint,
        producer,
        target,
        asInitiator: true);

    /// <summary>
    /// Same as AsInitiatorEffect but not an extension, and it marks the effect as non-initiator.
    /// </summary>
    public static EffectEntity AsReactiveEffect(
      EffectImprint imprint,
      IAffectable producer,
      IAffectable target) =>
      AsEffect(
        imprint,
        producer,
        target,
        asInitiator: false);

    /// <summary>
    /// Builds from the imprint of the effect type, then lets the description override it. Each
    /// override applies only when its value is set: positive for sizes and times, nonzero for
    /// values, non-empty for paths and lists, not Unknown for the element. A zero or empty field
    /// therefore keeps the imprint value instead of clearing it.
    /// </summary>
    public static EffectEntity AsEffect(
      this EffectDescription description,
      IAffectable producer,
      IAffectable target,
      bool asInitiator) =>
      AsEffect(Repo.Effects.ImprintFor(description.Effect.EffectTypeId), producer, target, asInitiator)
      .With(e => e.ReplaceAoe(description.Effect.Aoe), when: description.Effect.Aoe > 0)
      .With(e => e.ReplaceEffectValue(description.Effect.Value), when: description.Effect.Value != 0)
      .With(e => e.ReplaceSecondaryValue(description.Effect.SecondaryValue), when: description.Effect.SecondaryValue != 0)
      .With(e => e.ReplaceFxPrefabPath(description.Effect.FxPrefabPath), when: !description.Effect.FxPrefabPath.IsNullOrEmpty())
      .With(e => e.ReplaceAffectionFxPrefabPath(description.Effect.AffectionFxPrefabPath), when: !description.Effect.AffectionFxPrefabPath.IsNullOrEmpty())
      .With(e => e.ReplaceElement(description.Effect.Element), when: description.Effect.Element != Element.Unknown)
      .With(e => e.ReplaceBuildupMax(GameplayConstants.StatusBuildupMax), when: description.Buildup != null && !description.Buildup.FullBuildupEffects.IsNullOrEmpty())
      .With(e => e.ReplaceBuildupTickValue(description.Buildup.Tick), when: description.Buildup != null && description.Buildup.Tick != 0)
      .With(e => e.ReplaceFullBuildupEffects(description.Buildup.FullBuildupEffects), when: description.Buildup != null && !description.Buildup.FullBuildupEffects.IsNullOrEmpty())
      .With(e => e.ReplaceInitialBuildup(description.Buildup.InitialBuildup), when: description.Buildup != null && description.Buildup.InitialBuildup > 0)
      .With(e => e.ReplaceDuration(description.Effect.Duration), when: description.Effect.Duration > 0)
      .With(e => e.ReplaceTimeLeft(description.Effect.Duration), when: description.Effect.Duration > 0)
      .With(e => e.ReplacePeriod(description.Effect.Period), when: description.Effect.Period > 0)
      .With(e => e.ReplaceValueAmplification(description.Effect.ValueAmplification), when: description.Effect.ValueAmplification > 0)
      .With(e => e.ReplaceOnTargetDiedEffects(description.OnDied.OnDiedEffects), when: description.OnDied != null && !description.OnDied.OnDiedEffects.IsNullOrEmpty())
      .With(e => e.isAppliedEffect = true, when: description.Effect.ForceMakeAsStatus)
      .With(e => e.isReversible = true, when: description.Reversal != null)
      .With(e => e.ReplaceReversalEffects(description.Reversal.Effects), when: description.Reversal?.Effects.IsNullOrEmpty() == false)
      .With(e => e.isReversalStatusStays = description.Reversal.StatusStays, when: description.Reversal?.Effects.IsNullOrEmpty() == false)
      .Do(e => e.ReplaceCategory(EffectCategory.Positive), when: description.IsPositiveStatChange())
      .Do(e => e.ReplaceCategory(EffectCategory.Negative), when: description.IsNegativeStatChange())
      .Do(e => e.ReplaceApplierPrototypeId(description.Effect.EffectTypeId), e => e.isAppliedEffect);

    /// <summary>
    /// Attack and shield effects are created as initiators.
    /// </summary>
    public static EffectEntity AsEffect(
      this EffectDescription description,
      IAffectable source,
      IAffectable target) =>
      AsEffect(description, source, target, asInitiator: true);

    /// <summary>
    /// Applies the same "only when set" override rules as the description overload, but has no
    /// buildup, on-died or reversal overrides. A positive Duration replaces both Duration and
    /// TimeLeft. For example, Duration 5 gives Duration 5 and TimeLeft 5, whatever the imprint
    /// held. Replace is used because the imprint builder may not have added the component.
    /// </summary>
    public static EffectEntity AsEffect(
      EffectParams effectParams,
      IAffectable producer,
      IAffectable target,
      bool asInitiator = true) =>
      AsEffect(Repo.Effects.ImprintFor(effectParams.EffectTypeId), producer, target, asInitiator)
      .With(e => e.ReplaceAoe(effectParams.Aoe), when: effectParams.Aoe > 0)
      .With(e => e.ReplaceEffectValue(effectParams.Value), when: effectParams.Value != 0)
      .With(e => e.ReplaceSecondaryValue(effectParams.SecondaryValue), when: effectParams.SecondaryValue != 0)
      .With(e => e.ReplaceFxPrefabPath(effectParams.FxPrefabPath), when: !effectParams.FxPrefabPath.IsNullOrEmpty())
      .With(e => e.ReplaceAffectionFxPrefabPath(effectParams.AffectionFxPrefabPath), when: !effectParams.AffectionFxPrefabPath.IsNullOrEmpty())
      .With(e => e.ReplaceElement(effectParams.Element), when: effectParams.Element != Element.Unknown)
      .With(e => e.ReplaceDuration(effectParams.Duration), when: effectParams.Duration > 0)
      .With(e => e.ReplaceTimeLeft(effectParams.Duration), when: effectParams.Duration > 0)
      .With(e => e.ReplacePeriod(effectParams.Period), when: effectParams.Period > 0)
      .With(e => e.ReplaceValueAmplification(effectParams.ValueAmplification), when: effectParams.ValueAmplification > 0)
      .With(e => e.isAppliedEffect = true, when: effectParams.ForceMakeAsStatus)
      .Do(e => e.ReplaceCategory(EffectCategory.Positive), when: effectParams.IsPositiveStatChange())
      .Do(e => e.ReplaceCategory(EffectCategory.Negative), when: effectParams.IsNegativeStatChange())
      .Do(e => e.ReplaceApplierPrototypeId(effectParams.EffectTypeId), e => e.isAppliedEffect);

    /// <summary>
    /// Position-targeted variant: EmptyTarget.Instance stands in as the target and the world
    /// position is added afterwards.
    /// </summary>
    public static EffectEntity AsEffect(
      EffectParams effectParams,
      IAffectable producer,
      Vector2 worldPosition,
      bool asInitiator) =>
      AsEffect(effectParams, producer, EmptyTarget.Instance, asInitiator)
        .AddWorldPosition(worldPosition);

    /// <summary>
    /// effectValue is always written, even when zero, unlike the description's nonzero rule. aoe is
    /// written only when positive, so the default 0 keeps the description or imprint aoe.
    /// </summary>
    public static EffectEntity AsEffect(
      this EffectDescription description,
      IAffectable producer,
      bool asInitiator,
      Vector2 worldPosition,
      float effectValue,
      float aoe = 0f) =>
      AsEffect(description, producer, EmptyTarget.Instance, asInitiator)
      .ReplaceEffectValue(effectValue)
      .With(x => x.ReplaceAoe(aoe), when: aoe > 0)
      .AddWorldPosition(worldPosition);

    /// <summary>
    /// Uses ReplaceWorldPosition, which in Entitas works whether or not the component is already
    /// present. The other position overloads use Add, which Entitas rejects if the component
    /// already exists.
    /// </summary>
    public static EffectEntity AsEffect(
      this EffectDescription description,
      IAffectable producer,
      Vector2 worldPosition,
      bool asInitiator = true,
      float aoe = 0f) =>
      AsEffect(description, producer, EmptyTarget.Instance, asInitiator)
      .With(x => x.ReplaceAoe(aoe), when: aoe > 0)
      .ReplaceWorldPosition(worldPosition);

    /// <summary>
    /// Imprint builder with an explicit target plus a world position; the imprint builder never
    /// adds WorldPosition itself.
    /// </summary>
    public static EffectEntity AsEffect(
      EffectImprint imprint,
      IAffectable producer,
      IAffectable target,
      bool asInitiator,
      Vector2 worldPosition) =>
      AsEffect(imprint, producer, target, asInitiator)
        .AddWorldPosition(worldPosition);

    /// <summary>
    /// Like the description overload above, effectValue is always written and aoe only when above
    /// zero.
    /// </summary>
    public static EffectEntity AsEffect(
      EffectImprint imprint,
      IAffectable producer,
      bool asInitiator,
      Vector2 worldPosition,
      float effectValue,
      float aoe = 0f) =>
      AsEffect(imprint, producer, EmptyTarget.Instance, asInitiator)
      .ReplaceEffectValue(effectValue)
      .With(x => x.ReplaceAoe(aoe), when: aoe > 0)
      .AddWorldPosition(worldPosition);

    /// <summary>
    /// Components are added only when the imprint sets them, so a 0 duration, period or aoe leaves
    /// the component absent rather than zero. TimeLeft is never added here. Buildup max and
    /// full-buildup effects are added for any non-null list, even an empty one, whereas the
    /// description overrides need a non-empty list. Hero-weapon and nailed-point flags depend on an
    /// FxPrefabPath existing. Category is always added and then replaced when the imprint is a
    /// positive or negative stat change. isInitiator is set last.
    /// </summary>
    public static EffectEntity AsEffect(
      this EffectImprint imprint,
      IAffectable producer,
      IAffectable target,
      bool asInitiator = true) =>
      Empty()
        .WithNewEffectId()
        .AddPrerequisitesSatisfied(imprint.PrerequisitesSatisfied)
        .AddAffect(imprint.Affect)
        .AddProducer(producer)
        .AddTargeting(imprint.Targeting)
        .AddKind(imprint.Kind)
        .AddPrototype(imprint.TypeId)
        .With(e => e.AddAppliedStatus(imprint.AppliedStatus), when: imprint.AppliedStatus != null)
        .With(e => e.AddOnAttackEffect(imprint.OnAttackEffect), when: imprint.OnAttackEffect != null)
        .With(e => e.AddTarget(target), when: () => target != null)
        .With(e => e.AddDuration(imprint.Duration), when: () => imprint.Duration > 0f)
        .With(e => e.AddPeriod(imprint.Period), when: () => imprint.Period > 0)
        .With(e => e.AddBuildupMax(GameplayConstants.StatusBuildupMax), when: imprint.FullBuildupEffects != null)
        .With(e => e.AddBuildupTickValue(imprint.BuildupTick), when: () => imprint.BuildupTick != 0)
        .With(e => e.AddFullBuildupEffects(imprint.FullBuildupEffects), when: imprint.FullBuildupEffects != null)
        .With(e => e.AddInitialBuildup(imprint.InitialBuildup), when: () => imprint.InitialBuildup > 0)
        .With(e => e.AddFxColorize(imprint.FxColorize!.Value), when: () => imprint.FxColorize.HasValue)
        .With(e => e.AddFxPrefabPath(imprint.FxPrefabPath), when: () => imprint.FxPrefabPath != null)
        .With(e => e.AddAffectionFxPrefabPath(imprint.AffectionFxPrefabPath), when: () => imprint.AffectionFxPrefabPath != null)
        .With(e => e.isHeroWeaponFx = true, when: () => imprint.HeroWeaponFx && imprint.FxPrefabPath != null)
        .With(e => e.isNailedPointIgnored = true, when: () => imprint.FxIgnoresNailedPoint && imprint.FxPrefabPath != null)
        .With(e => e.AddSoundFxPath(imprint.SoundFxPath), when: () => imprint.SoundFxPath != null)
        .With(e => e.AddAoe(imprint.Aoe), when: () => imprint.Aoe > 0)
        .With(e => e.AddEffectValue(imprint.EffectValue), when: imprint.EffectValue != 0)
        .With(e => e.AddSecondaryValue(imprint.SecondaryValue), when: imprint.SecondaryValue != 0)
        .With(e => e.AddValueAmplification(imprint.ValueAmplification), when: imprint.ValueAmplification != 0)
        .With(e => e.AddElement(imprint.Element), when: () => imprint.Element != Element.Unknown)
        .With(e => e.AddCategory(imprint.Category))
        .With(e => e.AddMaxAbsorbed(imprint.Absorption), when: () => imprint.Absorption > 0)
        .With(e => e.isRemainReadyAfterProcessed = imprint.RemainsReadyAfterProcessed)
        .With(e => e.isAffectingWithoutTarget = imprint.AffectingWithoutTarget)
        .With(e => e.isReversible = !imprint.ReversalEffects.IsNullOrEmpty())
        .With(e => e.AddReversalEffects(imprint.ReversalEffects), when: !imprint.ReversalEffects.IsNullOrEmpty())
        .With(e => e.isReversalStatusStays = imprint.ReversalStatusStays, when: !imprint.ReversalEffects.IsNullOrEmpty())
        .With(e => e.AddIconPath(imprint.IconPath), when: !imprint.IconPath.IsNullOrEmpty())
        .Do(e => e.ReplaceCategory(EffectCategory.Positive), when: imprint.IsPositiveStatChange())
        .Do(e => e.ReplaceCategory(EffectCategory.Negative), when: imprint.IsNegativeStatChange())
        .With(e => e.isInitiator = asInitiator);

    /// <summary>
    /// A marker entity with no effect id, producer or Target. It records why a status failed to
    /// apply and stores the target under Affectable.
    /// </summary>
    public static EffectEntity AsEffectApplyFailed(StatusFailedReason reason, IAffectable target) =>
      Empty()
        .AddStatusApplyFailedReason(reason)
        .AddAffectable(target);

    /// <summary>
    /// Installs a prerequisite check that returns true for any arguments.
    /// </summary>
    public static EffectEntity WithNoPrerequisites(this EffectEntity effect) =>
      effect.AddPrerequisitesSatisfied((self, affections, initiator, initiatorAffections) => true);

    /// <summary>
    /// Installs an Affect that creates no affection and reports only this effect's id as processed.
    /// </summary>
    public static EffectEntity WithNoAffection(this EffectEntity effect) =>
      effect.AddAffect((self, affections, initiator, initiatorAffections) => self.EffectId.AsProcessed().AsList());
  }
}
