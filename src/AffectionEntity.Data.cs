/*
 * Gives the affection entity typed access to its Entitas components. For each index in
 * AffectionComponentsLookup there is a getter for the component object, a getter for its stored
 * value where it has one Value field, a has-check, and Add, Replace and Remove methods that return
 * the entity so calls can be chained. Add and Replace both get an instance through
 * CreateComponent, fill its fields from the arguments and hand it to the base entity, which stores
 * it and raises change events. ToString and EntityName build readable labels, and EntityName picks
 * its label from the component types present.
 */
using System;
using Gameplay.EffectProcessing.Affection;
using static Gameplay.EffectProcessing.Common.EffectComponents;
using Common.Timers.Delays;
using Gameplay.Combat.Attacks;
using Common.ToStrings.Abstract;
using System.Linq;
using Entitas;
using RSG;
using Gameplay.Components;
using CodeBase.StaticData.Repositories.Effects;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;
using Assets.CodeBase.Gameplay.Mechanics;
public sealed partial class AffectionEntity : Entitas.Entity, INamedEntity  , IAoeAffectionLinkEntity<AffectionEntity>   , IAppliedEffectEntity   , IAttackLinkEntity<AffectionEntity>   , IBlowUpIfLethalEntity   , ICategoryEntity<AffectionEntity>   , IDamageDealtEntity<AffectionEntity>   , IDelayEntity<AffectionEntity>   , IDelayDurationEntity<AffectionEntity>   , IDelayedActionEntity<AffectionEntity>   , IEffectLinkEntity<AffectionEntity>   , IEffectValueEntity<AffectionEntity>   , IElectricEntity   , IElementEntity<AffectionEntity>   , IFrameDelayEntity<AffectionEntity>   , IFxPrefabPathEntity<AffectionEntity>   , IImmunityIgnoredEntity   , IItemIdEntity<AffectionEntity>   , IKindEntity<AffectionEntity>   , IMutedSoundsEntity   , IOriginEntity<AffectionEntity>   , IPercentageEntity   , IProducerEntity<AffectionEntity>   , IPromiseHandleEntity<AffectionEntity>   , IPrototypeEntity<AffectionEntity>   , IPureEntity   , IRageEntity<AffectionEntity>   , ISecondaryValueEntity<AffectionEntity>   , ISoundFxPathEntity<AffectionEntity>   , ISpawningNewSupressedEntity   , ISpellLinkEntity<AffectionEntity>   , ITargetEntity<AffectionEntity>   , IValueHiddenEntity   , IWorldPositionEntity<AffectionEntity>    {

    /// <summary>
    /// Keeps the printer between ToString calls. It stays null until the first call, and after that
    /// one printer is reused for the entity's lifetime rather than allocating one per call.
    /// </summary>
    Common.ToStrings.Abstract.EntityPrinter _printer;

    /// <summary>
    /// Creates the printer lazily, then clears its cache before every build. Components can be
    /// added, replaced or removed between calls, and without the invalidation a cached string could
    /// describe an earlier set of components.
    /// </summary>
    public override string ToString() {
        if (_printer == null)
            _printer = new Common.ToStrings.Abstract.EntityPrinter(this);

        _printer.InvalidateCache();
        return _printer.BuildToString();
    }

    public string EntityName(Entitas.IComponent[] components) {

        foreach (var i in components) {
            var componentName = i.GetType().Name;
            switch (componentName) { 
                // The match is on the short type name string, so renaming the AffectionId class
                // would send every entity to the fallback label at the end of this method.
                case "AffectionId":
                    var name = "Affection";
                    // Example: for an array holding AffectionId and DamageDealt, with this
                    // entity's AffectionId at 7, the result is DamageAffection Id:7. Drop
                    // DamageDealt from the array and it becomes Affection Id:7. Only presence
                    // counts, so a DamageDealt value of 0 still gives the damage label.
                    if(AnyWith("DamageDealt", components))
                        name = "DamageAffection";
                        
                    // The number comes from this entity's own AffectionId property, not from the
                    // matched array element, and that property throws if this entity has no
                    // AffectionId component.
                    return $"{name} Id:{AffectionId}";
            }
        }

        // Fallback for arrays without AffectionId: an array starting with Target yields just
        // Target, with no id. The array is scanned in order and the first AffectionId decides the
        // label. An empty array throws IndexOutOfRangeException here, and a null array throws at
        // the foreach.
        return components[0].GetType().Name;
    }

    /// <summary>
    /// Compares GetType().Name, which omits the namespace, so a component class with the requested
    /// name from any namespace matches. Any stops at the first match and returns false for an empty
    /// array.
    /// </summary>
    bool AnyWith(string name, IComponent[] @in) => @in.Any(x => x.GetType().Name == name);

    /// <summary>
    /// Returns Entitas's own Entity.ToString text, skipping the printer, for callers that need the
    /// base format while ToString is overridden.
    /// </summary>
    public string BaseToString() => base.ToString();

    /// <summary>
    /// Each component here has a lowercase getter returning the component object and, when it has
    /// one Value field, a PascalCase getter unwrapping it. Both go through GetComponent, which in
    /// Entitas throws when the entity lacks the component, so check the has-property first.
    /// </summary>
    public Gameplay.EffectProcessing.Affection.AffectionId affectionId { get { return (Gameplay.EffectProcessing.Affection.AffectionId)GetComponent(AffectionComponentsLookup.AffectionId); } }
    public int AffectionId { get { return affectionId.Value; } }
    /// <summary>
    /// This is only a presence check and never throws, so it is the way to guard the getters above
    /// and the Remove method below.
    /// </summary>
    public bool hasAffectionId { get { return HasComponent(AffectionComponentsLookup.AffectionId); } }

    /// <summary>
    /// CreateComponent returns an instance from this index's pool when one is available, otherwise
    /// a new one, so a reused instance may carry an old Value until the assignment. The value is
    /// set before AddComponent so the component is complete when the added event fires.
    /// AddComponent throws if an AffectionId is already present.
    /// </summary>
    public AffectionEntity AddAffectionId(int newValue) {
        var index = AffectionComponentsLookup.AffectionId;
        var component = (Gameplay.EffectProcessing.Affection.AffectionId)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.AffectionId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Unlike Add, this works whether or not the component exists. Entitas adds it when absent;
    /// otherwise it swaps in the new instance, raises one replaced event and returns the previous
    /// instance to the pool. The old object is never edited in place.
    /// </summary>
    public AffectionEntity ReplaceAffectionId(int newValue) {
        var index = AffectionComponentsLookup.AffectionId;
        var component = (Gameplay.EffectProcessing.Affection.AffectionId)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.AffectionId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Entitas throws when removing a component the entity does not have, so guard with
    /// hasAffectionId when presence is uncertain. Returning this lets the call sit in a chain with
    /// the Add and Replace methods.
    /// </summary>
    public AffectionEntity RemoveAffectionId() {
        RemoveComponent(AffectionComponentsLookup.AffectionId);
        return this;
    }

    /// <summary>
    /// The AoE link keeps a bare integer Id and has no unwrapping getter, so readers use
    /// aoeAffectionLink.Id. This class does not check that the Id refers to anything.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink aoeAffectionLink { get { return (Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink)GetComponent(AffectionComponentsLookup.AoeAffectionLink); } }
    public bool hasAoeAffectionLink { get { return HasComponent(AffectionComponentsLookup.AoeAffectionLink); } }

    /// <summary>
    /// Because each method returns this, calls chain on one entity:
    /// AddAoeAffectionLink(3).AddEffectValue(10f) leaves the link Id at 3 and the effect value at
    /// 10 on the same entity.
    /// </summary>
    public AffectionEntity AddAoeAffectionLink(int newId) {
        var index = AffectionComponentsLookup.AoeAffectionLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink));
        component.Id = newId;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Calling ReplaceAoeAffectionLink on an entity without the link simply adds it, so it can be
    /// used when the caller does not know whether a link exists yet.
    /// </summary>
    public AffectionEntity ReplaceAoeAffectionLink(int newId) {
        var index = AffectionComponentsLookup.AoeAffectionLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink));
        component.Id = newId;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Afterwards aoeAffectionLink throws until a new link is added, while hasAoeAffectionLink
    /// reports false.
    /// </summary>
    public AffectionEntity RemoveAoeAffectionLink() {
        RemoveComponent(AffectionComponentsLookup.AoeAffectionLink);
        return this;
    }


    /// <summary>
    /// Same shape as the AoE link: only the Id field, read through attackLink.Id after checking
    /// hasAttackLink.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.AttackLink attackLink { get { return (Gameplay.EffectProcessing.Common.EffectComponents.AttackLink)GetComponent(AffectionComponentsLookup.AttackLink); } }
    public bool hasAttackLink { get { return HasComponent(AffectionComponentsLookup.AttackLink); } }

    public AffectionEntity AddAttackLink(int newId) {
        var index = AffectionComponentsLookup.AttackLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.AttackLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.AttackLink));
        component.Id = newId;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Retargets the attack link with a single replaced event. A Remove followed by an Add would
    /// instead raise a removed event and then an added one.
    /// </summary>
    public AffectionEntity ReplaceAttackLink(int newId) {
        var index = AffectionComponentsLookup.AttackLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.AttackLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.AttackLink));
        component.Id = newId;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveAttackLink() {
        RemoveComponent(AffectionComponentsLookup.AttackLink);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.Blocked blocked { get { return (Gameplay.EffectProcessing.Affection.Blocked)GetComponent(AffectionComponentsLookup.Blocked); } }
    /// <summary>
    /// Blocked unwraps a float. A missing component throws rather than reading as 0, so only
    /// hasBlocked tells a zero Blocked apart from no Blocked.
    /// </summary>
    public float Blocked { get { return blocked.Value; } }
    public bool hasBlocked { get { return HasComponent(AffectionComponentsLookup.Blocked); } }

    /// <summary>
    /// Add needs the entity to lack Blocked. To combine several blocked amounts, read Blocked,
    /// combine and call Replace, since a second Add throws.
    /// </summary>
    public AffectionEntity AddBlocked(float newValue) {
        var index = AffectionComponentsLookup.Blocked;
        var component = (Gameplay.EffectProcessing.Affection.Blocked)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.Blocked));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replace adds Blocked when it is absent, so it suits callers that do not know whether Blocked
    /// was set before.
    /// </summary>
    public AffectionEntity ReplaceBlocked(float newValue) {
        var index = AffectionComponentsLookup.Blocked;
        var component = (Gameplay.EffectProcessing.Affection.Blocked)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.Blocked));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveBlocked() {
        RemoveComponent(AffectionComponentsLookup.Blocked);
        return this;
    }

    public Gameplay.EffectProcessing.Common.EffectComponents.Category category { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Category)GetComponent(AffectionComponentsLookup.Category); } }
    /// <summary>
    /// Category unwraps an EffectCategory from the static-data effects namespace. Its possible
    /// values are defined with that type, not in this class.
    /// </summary>
    public CodeBase.StaticData.Repositories.Effects.EffectCategory Category { get { return category.Value; } }
    public bool hasCategory { get { return HasComponent(AffectionComponentsLookup.Category); } }

    public AffectionEntity AddCategory(CodeBase.StaticData.Repositories.Effects.EffectCategory newValue) {
        var index = AffectionComponentsLookup.Category;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Category)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Category));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Changing the category of a live entity goes through Replace, so that code watching the
    /// Category index is told about the new value.
    /// </summary>
    public AffectionEntity ReplaceCategory(CodeBase.StaticData.Repositories.Effects.EffectCategory newValue) {
        var index = AffectionComponentsLookup.Category;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Category)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Category));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveCategory() {
        RemoveComponent(AffectionComponentsLookup.Category);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.CooldownChange cooldownChange { get { return (Gameplay.EffectProcessing.Affection.CooldownChange)GetComponent(AffectionComponentsLookup.CooldownChange); } }
    /// <summary>
    /// CooldownChange unwraps a float. Add and Replace store any float as given, so nothing here
    /// constrains its sign or range.
    /// </summary>
    public float CooldownChange { get { return cooldownChange.Value; } }
    public bool hasCooldownChange { get { return HasComponent(AffectionComponentsLookup.CooldownChange); } }

    /// <summary>
    /// Example: AddCooldownChange(-0.5f) stores -0.5 unchanged, and reading CooldownChange
    /// afterwards returns -0.5.
    /// </summary>
    public AffectionEntity AddCooldownChange(float newValue) {
        var index = AffectionComponentsLookup.CooldownChange;
        var component = (Gameplay.EffectProcessing.Affection.CooldownChange)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.CooldownChange));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceCooldownChange(float newValue) {
        var index = AffectionComponentsLookup.CooldownChange;
        var component = (Gameplay.EffectProcessing.Affection.CooldownChange)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.CooldownChange));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveCooldownChange() {
        RemoveComponent(AffectionComponentsLookup.CooldownChange);
        return this;
    }

    /// <summary>
    /// CooldownReset stores its int in a field named SpellId rather than Value. That is why it has
    /// no PascalCase getter and why its Add and Replace take newSpellId.
    /// </summary>
    public Gameplay.EffectProcessing.Affection.CooldownReset cooldownReset { get { return (Gameplay.EffectProcessing.Affection.CooldownReset)GetComponent(AffectionComponentsLookup.CooldownReset); } }
    public bool hasCooldownReset { get { return HasComponent(AffectionComponentsLookup.CooldownReset); } }

    /// <summary>
    /// Example: AddCooldownReset(12) leaves cooldownReset.SpellId at 12. Adding a second reset to
    /// the same entity throws, so use ReplaceCooldownReset to change the spell.
    /// </summary>
    public AffectionEntity AddCooldownReset(int newSpellId) {
        var index = AffectionComponentsLookup.CooldownReset;
        var component = (Gameplay.EffectProcessing.Affection.CooldownReset)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.CooldownReset));
        component.SpellId = newSpellId;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceCooldownReset(int newSpellId) {
        var index = AffectionComponentsLookup.CooldownReset;
        var component = (Gameplay.EffectProcessing.Affection.CooldownReset)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.CooldownReset));
        component.SpellId = newSpellId;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveCooldownReset() {
        RemoveComponent(AffectionComponentsLookup.CooldownReset);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.DamageDealt damageDealt { get { return (Gameplay.EffectProcessing.Affection.DamageDealt)GetComponent(AffectionComponentsLookup.DamageDealt); } }
    /// <summary>
    /// DamageDealt unwraps a float. EntityName checks for this component by type name, so adding or
    /// removing it also switches that label between Affection and DamageAffection.
    /// </summary>
    public float DamageDealt { get { return damageDealt.Value; } }
    public bool hasDamageDealt { get { return HasComponent(AffectionComponentsLookup.DamageDealt); } }

    /// <summary>
    /// A second AddDamageDealt on the same entity throws. To add more damage, read DamageDealt and
    /// Replace with the sum, so 4 then 3 becomes ReplaceDamageDealt(7).
    /// </summary>
    public AffectionEntity AddDamageDealt(float newValue) {
        var index = AffectionComponentsLookup.DamageDealt;
        var component = (Gameplay.EffectProcessing.Affection.DamageDealt)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.DamageDealt));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceDamageDealt(float newValue) {
        var index = AffectionComponentsLookup.DamageDealt;
        var component = (Gameplay.EffectProcessing.Affection.DamageDealt)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.DamageDealt));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveDamageDealt() {
        RemoveComponent(AffectionComponentsLookup.DamageDealt);
        return this;
    }

    public Common.Timers.Delays.DelayComponent delay { get { return (Common.Timers.Delays.DelayComponent)GetComponent(AffectionComponentsLookup.Delay); } }
    /// <summary>
    /// Delay unwraps a float. Nothing here counts it down or compares it with DelayDuration; the
    /// two are stored independently.
    /// </summary>
    public float Delay { get { return delay.Value; } }
    public bool hasDelay { get { return HasComponent(AffectionComponentsLookup.Delay); } }

    /// <summary>
    /// Example: after AddDelay(1.5f), Delay reads 1.5. Calling AddDelay again throws, so later
    /// updates go through ReplaceDelay.
    /// </summary>
    public AffectionEntity AddDelay(float newValue) {
        var index = AffectionComponentsLookup.Delay;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Each Replace raises one replaced event, so reactive code on this index sees every rewrite of
    /// the delay, not only the final value.
    /// </summary>
    public AffectionEntity ReplaceDelay(float newValue) {
        var index = AffectionComponentsLookup.Delay;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveDelay() {
        RemoveComponent(AffectionComponentsLookup.Delay);
        return this;
    }

    public Common.Timers.Delays.DelayDurationComponent delayDuration { get { return (Common.Timers.Delays.DelayDurationComponent)GetComponent(AffectionComponentsLookup.DelayDuration); } }
    /// <summary>
    /// DelayDuration unwraps a float stored apart from Delay, so setting one never alters the
    /// other.
    /// </summary>
    public float DelayDuration { get { return delayDuration.Value; } }
    public bool hasDelayDuration { get { return HasComponent(AffectionComponentsLookup.DelayDuration); } }

    public AffectionEntity AddDelayDuration(float newValue) {
        var index = AffectionComponentsLookup.DelayDuration;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// A replaced duration is a new or pooled component instance. Code still holding the old
    /// delayDuration object reads the old float until the pool hands that object out again.
    /// </summary>
    public AffectionEntity ReplaceDelayDuration(float newValue) {
        var index = AffectionComponentsLookup.DelayDuration;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removes only the duration. Delay, FrameDelay and any delayed action stay on the entity until
    /// each is removed on its own.
    /// </summary>
    public AffectionEntity RemoveDelayDuration() {
        RemoveComponent(AffectionComponentsLookup.DelayDuration);
        return this;
    }

    public Common.Timers.Delays.DelayedAction delayedAction { get { return (Common.Timers.Delays.DelayedAction)GetComponent(AffectionComponentsLookup.DelayedAction); } }
    /// <summary>
    /// DelayedAction returns the stored delegate without invoking it. Add and Replace keep whatever
    /// Action is passed, including null.
    /// </summary>
    public System.Action DelayedAction { get { return delayedAction.Value; } }
    public bool hasDelayedAction { get { return HasComponent(AffectionComponentsLookup.DelayedAction); } }

    public AffectionEntity AddDelayedAction(System.Action newValue) {
        var index = AffectionComponentsLookup.DelayedAction;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replacing the action swaps the delegate reference. This method does not invoke the previous
    /// delegate.
    /// </summary>
    public AffectionEntity ReplaceDelayedAction(System.Action newValue) {
        var index = AffectionComponentsLookup.DelayedAction;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Dropping the component drops this entity's reference to the delegate without running it.
    /// </summary>
    public AffectionEntity RemoveDelayedAction() {
        RemoveComponent(AffectionComponentsLookup.DelayedAction);
        return this;
    }

    public Gameplay.EffectProcessing.Common.EffectComponents.EffectLink effectLink { get { return (Gameplay.EffectProcessing.Common.EffectComponents.EffectLink)GetComponent(AffectionComponentsLookup.EffectLink); } }
    /// <summary>
    /// The effect link stores only an integer Id, read as effectLink.Id after hasEffectLink
    /// confirms it is present.
    /// </summary>
    public bool hasEffectLink { get { return HasComponent(AffectionComponentsLookup.EffectLink); } }

    public AffectionEntity AddEffectLink(int newId) {
        var index = AffectionComponentsLookup.EffectLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.EffectLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink));
        component.Id = newId;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// This rebuilds the component with the new Id rather than editing effectLink.Id in place. That
    /// way the change is announced to groups and listeners on this index, which a direct field edit
    /// would not do.
    /// </summary>
    public AffectionEntity ReplaceEffectLink(int newId) {
        var index = AffectionComponentsLookup.EffectLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.EffectLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink));
        component.Id = newId;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveEffectLink() {
        RemoveComponent(AffectionComponentsLookup.EffectLink);
        return this;
    }

    public Gameplay.EffectProcessing.Common.EffectComponents.EffectValue effectValue { get { return (Gameplay.EffectProcessing.Common.EffectComponents.EffectValue)GetComponent(AffectionComponentsLookup.EffectValue); } }
    /// <summary>
    /// EffectValue unwraps a float. Whether it is read as an absolute amount or a percentage is not
    /// decided here; the isPercentage flag in the other part of this class is stored separately.
    /// </summary>
    public float EffectValue { get { return effectValue.Value; } }
    public bool hasEffectValue { get { return HasComponent(AffectionComponentsLookup.EffectValue); } }

    public AffectionEntity AddEffectValue(float newValue) {
        var index = AffectionComponentsLookup.EffectValue;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.EffectValue)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectValue));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Example: after AddEffectValue(5f), ReplaceEffectValue(8f) makes EffectValue read 8 and
    /// returns the old component to its pool.
    /// </summary>
    public AffectionEntity ReplaceEffectValue(float newValue) {
        var index = AffectionComponentsLookup.EffectValue;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.EffectValue)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectValue));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveEffectValue() {
        RemoveComponent(AffectionComponentsLookup.EffectValue);
        return this;
    }


    public Gameplay.Combat.Attacks.ElementComponent element { get { return (Gameplay.Combat.Attacks.ElementComponent)GetComponent(AffectionComponentsLookup.Element); } }
    /// <summary>
    /// Element unwraps the Mechanics.Element held in an ElementComponent. The component type and
    /// the value type come from different namespaces, so both appear fully qualified.
    /// </summary>
    public Mechanics.Element Element { get { return element.Value; } }
    public bool hasElement { get { return HasComponent(AffectionComponentsLookup.Element); } }

    public AffectionEntity AddElement(Mechanics.Element newValue) {
        var index = AffectionComponentsLookup.Element;
        var component = (Gameplay.Combat.Attacks.ElementComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ElementComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceElement(Mechanics.Element newValue) {
        var index = AffectionComponentsLookup.Element;
        var component = (Gameplay.Combat.Attacks.ElementComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ElementComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveElement() {
        RemoveComponent(AffectionComponentsLookup.Element);
        return this;
    }

    public Common.Timers.Delays.FrameDelayComponent frameDelay { get { return (Common.Timers.Delays.FrameDelayComponent)GetComponent(AffectionComponentsLookup.FrameDelay); } }
    /// <summary>
    /// FrameDelay unwraps an int, unlike the float Delay, and is stored independently of it.
    /// </summary>
    public int FrameDelay { get { return frameDelay.Value; } }
    public bool hasFrameDelay { get { return HasComponent(AffectionComponentsLookup.FrameDelay); } }

    public AffectionEntity AddFrameDelay(int newValue) {
        var index = AffectionComponentsLookup.FrameDelay;
        var component = (Common.Timers.Delays.FrameDelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.FrameDelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Any int is accepted, including zero and negatives; no range is checked before the component
    /// is replaced.
    /// </summary>
    public AffectionEntity ReplaceFrameDelay(int newValue) {
        var index = AffectionComponentsLookup.FrameDelay;
        var component = (Common.Timers.Delays.FrameDelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.FrameDelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveFrameDelay() {
        RemoveComponent(AffectionComponentsLookup.FrameDelay);
        return this;
    }


    public Gameplay.Components.FxPrefabPath fxPrefabPath { get { return (Gameplay.Components.FxPrefabPath)GetComponent(AffectionComponentsLookup.FxPrefabPath); } }
    /// <summary>
    /// FxPrefabPath unwraps a string stored exactly as given. The path is not validated or loaded
    /// here, and a null string is kept as null.
    /// </summary>
    public string FxPrefabPath { get { return fxPrefabPath.Value; } }
    public bool hasFxPrefabPath { get { return HasComponent(AffectionComponentsLookup.FxPrefabPath); } }

    public AffectionEntity AddFxPrefabPath(string newValue) {
        var index = AffectionComponentsLookup.FxPrefabPath;
        var component = (Gameplay.Components.FxPrefabPath)CreateComponent(index, typeof(Gameplay.Components.FxPrefabPath));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceFxPrefabPath(string newValue) {
        var index = AffectionComponentsLookup.FxPrefabPath;
        var component = (Gameplay.Components.FxPrefabPath)CreateComponent(index, typeof(Gameplay.Components.FxPrefabPath));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveFxPrefabPath() {
        RemoveComponent(AffectionComponentsLookup.FxPrefabPath);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.Healed healed { get { return (Gameplay.EffectProcessing.Affection.Healed)GetComponent(AffectionComponentsLookup.Healed); } }
    /// <summary>
    /// Healed unwraps a float stored as given with no clamp, so it can be zero or negative if a
    /// caller passes such a value.
    /// </summary>
    public float Healed { get { return healed.Value; } }
    public bool hasHealed { get { return HasComponent(AffectionComponentsLookup.Healed); } }

    /// <summary>
    /// Add throws if Healed is already present. Healing recorded more than once on one entity needs
    /// Replace with a combined value.
    /// </summary>
    public AffectionEntity AddHealed(float newValue) {
        var index = AffectionComponentsLookup.Healed;
        var component = (Gameplay.EffectProcessing.Affection.Healed)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.Healed));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceHealed(float newValue) {
        var index = AffectionComponentsLookup.Healed;
        var component = (Gameplay.EffectProcessing.Affection.Healed)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.Healed));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveHealed() {
        RemoveComponent(AffectionComponentsLookup.Healed);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.Ignored ignored { get { return (Gameplay.EffectProcessing.Affection.Ignored)GetComponent(AffectionComponentsLookup.Ignored); } }
    /// <summary>
    /// Ignored unwraps a float. Like Blocked and Healed it is a separate component, so an entity
    /// can carry any combination of them at once.
    /// </summary>
    public float Ignored { get { return ignored.Value; } }
    public bool hasIgnored { get { return HasComponent(AffectionComponentsLookup.Ignored); } }

    public AffectionEntity AddIgnored(float newValue) {
        var index = AffectionComponentsLookup.Ignored;
        var component = (Gameplay.EffectProcessing.Affection.Ignored)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.Ignored));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceIgnored(float newValue) {
        var index = AffectionComponentsLookup.Ignored;
        var component = (Gameplay.EffectProcessing.Affection.Ignored)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.Ignored));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveIgnored() {
        RemoveComponent(AffectionComponentsLookup.Ignored);
        return this;
    }


    public Gameplay.EffectProcessing.Affection.ItemId itemId { get { return (Gameplay.EffectProcessing.Affection.ItemId)GetComponent(AffectionComponentsLookup.ItemId); } }
    /// <summary>
    /// ItemId unwraps a System.Guid. Because Guid is a value type it is copied into the component,
    /// so later changes to the caller's variable do not reach it.
    /// </summary>
    public System.Guid ItemId { get { return itemId.Value; } }
    public bool hasItemId { get { return HasComponent(AffectionComponentsLookup.ItemId); } }

    public AffectionEntity AddItemId(System.Guid newValue) {
        var index = AffectionComponentsLookup.ItemId;
        var component = (Gameplay.EffectProcessing.Affection.ItemId)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.ItemId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceItemId(System.Guid newValue) {
        var index = AffectionComponentsLookup.ItemId;
        var component = (Gameplay.EffectProcessing.Affection.ItemId)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.ItemId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveItemId() {
        RemoveComponent(AffectionComponentsLookup.ItemId);
        return this;
    }

    public Gameplay.EffectProcessing.Common.EffectComponents.Kind kind { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Kind)GetComponent(AffectionComponentsLookup.Kind); } }
    /// <summary>
    /// Kind unwraps an EffectKind from the static-data entity ids. It is kept apart from Category,
    /// which uses a different type and index.
    /// </summary>
    public Assets.CodeBase.StaticData.EntityIds.EffectKind Kind { get { return kind.Value; } }
    public bool hasKind { get { return HasComponent(AffectionComponentsLookup.Kind); } }

    public AffectionEntity AddKind(Assets.CodeBase.StaticData.EntityIds.EffectKind newValue) {
        var index = AffectionComponentsLookup.Kind;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Kind)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Kind));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceKind(Assets.CodeBase.StaticData.EntityIds.EffectKind newValue) {
        var index = AffectionComponentsLookup.Kind;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Kind)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Kind));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removing Kind leaves Category in place; the two are independent components.
    /// </summary>
    public AffectionEntity RemoveKind() {
        RemoveComponent(AffectionComponentsLookup.Kind);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.NextHitModifier nextHitModifier { get { return (Gameplay.EffectProcessing.Affection.NextHitModifier)GetComponent(AffectionComponentsLookup.NextHitModifier); } }
    /// <summary>
    /// NextHitModifier and Prototype both store an EffectTypeId but in separate components, so
    /// setting one never changes the other.
    /// </summary>
    public Assets.CodeBase.StaticData.EntityIds.EffectTypeId NextHitModifier { get { return nextHitModifier.Value; } }
    public bool hasNextHitModifier { get { return HasComponent(AffectionComponentsLookup.NextHitModifier); } }

    public AffectionEntity AddNextHitModifier(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue) {
        var index = AffectionComponentsLookup.NextHitModifier;
        var component = (Gameplay.EffectProcessing.Affection.NextHitModifier)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.NextHitModifier));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replace takes any EffectTypeId and stores it; the value is not compared with Prototype or
    /// anything else.
    /// </summary>
    public AffectionEntity ReplaceNextHitModifier(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue) {
        var index = AffectionComponentsLookup.NextHitModifier;
        var component = (Gameplay.EffectProcessing.Affection.NextHitModifier)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.NextHitModifier));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveNextHitModifier() {
        RemoveComponent(AffectionComponentsLookup.NextHitModifier);
        return this;
    }


    public Gameplay.Combat.Attacks.Origin origin { get { return (Gameplay.Combat.Attacks.Origin)GetComponent(AffectionComponentsLookup.Origin); } }
    /// <summary>
    /// Origin unwraps a Mechanics.DamageOrigin held in the attack Origin component type, stored as
    /// passed.
    /// </summary>
    public Mechanics.DamageOrigin Origin { get { return origin.Value; } }
    public bool hasOrigin { get { return HasComponent(AffectionComponentsLookup.Origin); } }

    public AffectionEntity AddOrigin(Mechanics.DamageOrigin newValue) {
        var index = AffectionComponentsLookup.Origin;
        var component = (Gameplay.Combat.Attacks.Origin)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Origin));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceOrigin(Mechanics.DamageOrigin newValue) {
        var index = AffectionComponentsLookup.Origin;
        var component = (Gameplay.Combat.Attacks.Origin)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Origin));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveOrigin() {
        RemoveComponent(AffectionComponentsLookup.Origin);
        return this;
    }


    public Gameplay.EffectProcessing.Common.EffectComponents.Producer producer { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Producer)GetComponent(AffectionComponentsLookup.Producer); } }
    /// <summary>
    /// Producer unwraps an IAffectable. The component holds the reference passed in, with no null
    /// check.
    /// </summary>
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Producer { get { return producer.Value; } }
    public bool hasProducer { get { return HasComponent(AffectionComponentsLookup.Producer); } }

    /// <summary>
    /// Add stores the reference even when it is null. In that case the Producer getter returns null
    /// without throwing, since only a missing component makes the getters throw.
    /// </summary>
    public AffectionEntity AddProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = AffectionComponentsLookup.Producer;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Producer)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = AffectionComponentsLookup.Producer;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Producer)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveProducer() {
        RemoveComponent(AffectionComponentsLookup.Producer);
        return this;
    }

    public Common.Timers.Delays.PromiseHandle promiseHandle { get { return (Common.Timers.Delays.PromiseHandle)GetComponent(AffectionComponentsLookup.PromiseHandle); } }
    /// <summary>
    /// PromiseHandle unwraps an RSG IPendingPromise. Storing the component neither resolves nor
    /// rejects the promise.
    /// </summary>
    public RSG.IPendingPromise PromiseHandle { get { return promiseHandle.Value; } }
    public bool hasPromiseHandle { get { return HasComponent(AffectionComponentsLookup.PromiseHandle); } }

    public AffectionEntity AddPromiseHandle(RSG.IPendingPromise newValue) {
        var index = AffectionComponentsLookup.PromiseHandle;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplacePromiseHandle(RSG.IPendingPromise newValue) {
        var index = AffectionComponentsLookup.PromiseHandle;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removing the handle only drops the component from this entity; the promise object itself is
    /// left untouched.
    /// </summary>
    public AffectionEntity RemovePromiseHandle() {
        RemoveComponent(AffectionComponentsLookup.PromiseHandle);
        return this;
    }

    public Gameplay.EffectProcessing.Common.EffectComponents.Prototype prototype { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Prototype)GetComponent(AffectionComponentsLookup.Prototype); } }
    /// <summary>
    /// Prototype unwraps an EffectTypeId stored in its own component from the common effect
    /// components namespace.
    /// </summary>
    public Assets.CodeBase.StaticData.EntityIds.EffectTypeId Prototype { get { return prototype.Value; } }
    public bool hasPrototype { get { return HasComponent(AffectionComponentsLookup.Prototype); } }

    public AffectionEntity AddPrototype(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue) {
        var index = AffectionComponentsLookup.Prototype;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Prototype)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Prototype));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplacePrototype(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue) {
        var index = AffectionComponentsLookup.Prototype;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Prototype)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Prototype));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemovePrototype() {
        RemoveComponent(AffectionComponentsLookup.Prototype);
        return this;
    }

    public Gameplay.Components.Rage rage { get { return (Gameplay.Components.Rage)GetComponent(AffectionComponentsLookup.Rage); } }
    /// <summary>
    /// Rage unwraps a float held in the shared Gameplay.Components Rage type rather than in an
    /// affection-specific component.
    /// </summary>
    public float Rage { get { return rage.Value; } }
    public bool hasRage { get { return HasComponent(AffectionComponentsLookup.Rage); } }

    /// <summary>
    /// Example: AddRage(20f) followed by ReplaceRage(Rage + 5f) leaves Rage at 25.
    /// </summary>
    public AffectionEntity AddRage(float newValue) {
        var index = AffectionComponentsLookup.Rage;
        var component = (Gameplay.Components.Rage)CreateComponent(index, typeof(Gameplay.Components.Rage));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceRage(float newValue) {
        var index = AffectionComponentsLookup.Rage;
        var component = (Gameplay.Components.Rage)CreateComponent(index, typeof(Gameplay.Components.Rage));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveRage() {
        RemoveComponent(AffectionComponentsLookup.Rage);
        return this;
    }

    public Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue secondaryValue { get { return (Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue)GetComponent(AffectionComponentsLookup.SecondaryValue); } }
    /// <summary>
    /// SecondaryValue unwraps a float kept beside EffectValue in its own component, so one can be
    /// set without the other.
    /// </summary>
    public float SecondaryValue { get { return secondaryValue.Value; } }
    public bool hasSecondaryValue { get { return HasComponent(AffectionComponentsLookup.SecondaryValue); } }

    public AffectionEntity AddSecondaryValue(float newValue) {
        var index = AffectionComponentsLookup.SecondaryValue;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceSecondaryValue(float newValue) {
        var index = AffectionComponentsLookup.SecondaryValue;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// After removal EffectValue is unaffected; only SecondaryValue and secondaryValue start
    /// throwing.
    /// </summary>
    public AffectionEntity RemoveSecondaryValue() {
        RemoveComponent(AffectionComponentsLookup.SecondaryValue);
        return this;
    }

    public Gameplay.Components.SoundFxPath soundFxPath { get { return (Gameplay.Components.SoundFxPath)GetComponent(AffectionComponentsLookup.SoundFxPath); } }
    /// <summary>
    /// SoundFxPath unwraps a string stored as given, like FxPrefabPath.
    /// </summary>
    public string SoundFxPath { get { return soundFxPath.Value; } }
    public bool hasSoundFxPath { get { return HasComponent(AffectionComponentsLookup.SoundFxPath); } }

    public AffectionEntity AddSoundFxPath(string newValue) {
        var index = AffectionComponentsLookup.SoundFxPath;
        var component = (Gameplay.Components.SoundFxPath)CreateComponent(index, typeof(Gameplay.Components.SoundFxPath));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceSoundFxPath(string newValue) {
        var index = AffectionComponentsLookup.SoundFxPath;
        var component = (Gameplay.Components.SoundFxPath)CreateComponent(index, typeof(Gameplay.Components.SoundFxPath));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removing SoundFxPath does not affect FxPrefabPath, and the reverse holds too.
    /// </summary>
    public AffectionEntity RemoveSoundFxPath() {
        RemoveComponent(AffectionComponentsLookup.SoundFxPath);
        return this;
    }


    public Gameplay.Components.SpellLink spellLink { get { return (Gameplay.Components.SpellLink)GetComponent(AffectionComponentsLookup.SpellLink); } }
    /// <summary>
    /// SpellLink differs from the other links: its int is in a Value field, so it has an unwrapping
    /// getter, whereas AttackLink, EffectLink and AoeAffectionLink keep an Id.
    /// </summary>
    public int SpellLink { get { return spellLink.Value; } }
    public bool hasSpellLink { get { return HasComponent(AffectionComponentsLookup.SpellLink); } }

    /// <summary>
    /// Example: AddSpellLink(4) makes both SpellLink and spellLink.Value read 4.
    /// </summary>
    public AffectionEntity AddSpellLink(int newValue) {
        var index = AffectionComponentsLookup.SpellLink;
        var component = (Gameplay.Components.SpellLink)CreateComponent(index, typeof(Gameplay.Components.SpellLink));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceSpellLink(int newValue) {
        var index = AffectionComponentsLookup.SpellLink;
        var component = (Gameplay.Components.SpellLink)CreateComponent(index, typeof(Gameplay.Components.SpellLink));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveSpellLink() {
        RemoveComponent(AffectionComponentsLookup.SpellLink);
        return this;
    }

    public Gameplay.EffectProcessing.Affection.StaminaRestored staminaRestored { get { return (Gameplay.EffectProcessing.Affection.StaminaRestored)GetComponent(AffectionComponentsLookup.StaminaRestored); } }
    /// <summary>
    /// StaminaRestored unwraps a float stored as given; like Healed it has no clamp.
    /// </summary>
    public float StaminaRestored { get { return staminaRestored.Value; } }
    public bool hasStaminaRestored { get { return HasComponent(AffectionComponentsLookup.StaminaRestored); } }

    public AffectionEntity AddStaminaRestored(float newValue) {
        var index = AffectionComponentsLookup.StaminaRestored;
        var component = (Gameplay.EffectProcessing.Affection.StaminaRestored)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.StaminaRestored));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceStaminaRestored(float newValue) {
        var index = AffectionComponentsLookup.StaminaRestored;
        var component = (Gameplay.EffectProcessing.Affection.StaminaRestored)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.StaminaRestored));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AffectionEntity RemoveStaminaRestored() {
        RemoveComponent(AffectionComponentsLookup.StaminaRestored);
        return this;
    }

    /// <summary>
    /// StatChanged carries two fields, Stat and Value, so it has no single-value getter. Read
    /// statChanged.Stat and statChanged.Value after checking hasStatChanged.
    /// </summary>
    public Gameplay.EffectProcessing.Affection.StatChanged statChanged { get { return (Gameplay.EffectProcessing.Affection.StatChanged)GetComponent(AffectionComponentsLookup.StatChanged); } }
    public bool hasStatChanged { get { return HasComponent(AffectionComponentsLookup.StatChanged); } }

    /// <summary>
    /// Both fields are set before AddComponent, so the stat and its amount arrive together.
    /// Example: AddStatChanged(s, 2.5f) gives statChanged.Stat equal to s and statChanged.Value
    /// equal to 2.5.
    /// </summary>
    public AffectionEntity AddStatChanged(Mechanics.StatsMain newStat, float newValue) {
        var index = AffectionComponentsLookup.StatChanged;
        var component = (Gameplay.EffectProcessing.Affection.StatChanged)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.StatChanged));
        component.Stat = newStat;
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replace must be given both the stat and the value, because the component is rebuilt rather
    /// than edited. Passing the old stat with a new value is how only the amount is changed.
    /// </summary>
    public AffectionEntity ReplaceStatChanged(Mechanics.StatsMain newStat, float newValue) {
        var index = AffectionComponentsLookup.StatChanged;
        var component = (Gameplay.EffectProcessing.Affection.StatChanged)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.StatChanged));
        component.Stat = newStat;
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removes both fields at once; there is no way here to clear only the stat or only the value.
    /// </summary>
    public AffectionEntity RemoveStatChanged() {
        RemoveComponent(AffectionComponentsLookup.StatChanged);
        return this;
    }


    public Gameplay.EffectProcessing.Common.EffectComponents.Target target { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Target)GetComponent(AffectionComponentsLookup.Target); } }
    /// <summary>
    /// Target unwraps an IAffectable reference. It has the same interface type as Producer but is a
    /// separate component, so the same object may be stored in both.
    /// </summary>
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Target { get { return target.Value; } }
    public bool hasTarget { get { return HasComponent(AffectionComponentsLookup.Target); } }

    public AffectionEntity AddTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = AffectionComponentsLookup.Target;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Target)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AffectionEntity ReplaceTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = AffectionComponentsLookup.Target;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Target)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Target and Producer are removed separately; removing one leaves the other in place.
    /// </summary>
    public AffectionEntity RemoveTarget() {
        RemoveComponent(AffectionComponentsLookup.Target);
        return this;
    }


    public Gameplay.Components.WorldPosition worldPosition { get { return (Gameplay.Components.WorldPosition)GetComponent(AffectionComponentsLookup.WorldPosition); } }
    /// <summary>
    /// WorldPosition unwraps a UnityEngine.Vector3, a struct, so the getter returns a copy.
    /// Changing that copy's x, y or z does not move the stored position; Replace does.
    /// </summary>
    public UnityEngine.Vector3 WorldPosition { get { return worldPosition.Value; } }
    public bool hasWorldPosition { get { return HasComponent(AffectionComponentsLookup.WorldPosition); } }

    public AffectionEntity AddWorldPosition(UnityEngine.Vector3 newValue) {
        var index = AffectionComponentsLookup.WorldPosition;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Each Replace stores a new Vector3 copy and raises one replaced event, so updating the
    /// position often produces one event per call.
    /// </summary>
    public AffectionEntity ReplaceWorldPosition(UnityEngine.Vector3 newValue) {
        var index = AffectionComponentsLookup.WorldPosition;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Once the position is removed, WorldPosition and worldPosition throw until a position is
    /// added again.
    /// </summary>
    public AffectionEntity RemoveWorldPosition() {
        RemoveComponent(AffectionComponentsLookup.WorldPosition);
        return this;
    }
}
