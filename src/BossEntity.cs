/*
 * Gives boss-context entities typed access to their Entitas components. Each component kind has an
 * index in BossComponentsLookup, and its members check, read, add, replace or remove the component
 * at that index through the base Entity. Flag kinds are toggled by bool properties that reuse a
 * pooled instance or fall back to one shared static instance. Value kinds wrap one Value that is
 * set through Add (the slot must be empty), Replace (fills or swaps the slot) and Remove (the slot
 * must be filled). One listener list has helpers that append or drop single entries, and ToString
 * and EntityName turn the attached components into readable labels.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using RSG;
using UnityEngine;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Components;
using Gameplay.Bosses.AbilityScenarios;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using Gameplay.Bosses.Common;
using Gameplay.Bosses.Magician;
using Entitas;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.Components;
using Gameplay.Bosses.Midgets.Behaviours;
using Gameplay.Bosses.Midgets;
using Gameplay.Bosses;
using Gameplay.Combat.Attacks;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.Projectiles.Views;
using CodeBase.Gameplay.BehaviourModules.Common;
using Common.Random;
using Gameplay.Spellcast;
using Gameplay.EffectProcessing;
using Common.Timers.Delays;
using Gameplay.DirectedAttacks.Behaviors.Array;
using CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill;
using Common.Timers.Cooldowns;
using Common.Timers.DestroyTimer;
using Common.ToStrings.Abstract;
using CodeBase.Gameplay.Common.Behaviours;
using Assets.CodeBase.Gameplay.Mechanics;
using UnityEngine.Animations;
using Gameplay.Bosses.Magician.Behaviours;
using static Gameplay.Bosses.FishermenTown.WitchhunterStorgz.WitchhunterComponents;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Each bool is* property marks whether a tag component is present, and each has* property tests a
/// slot. The lower-case property returns the component object, and the capitalised one unwraps its
/// Value. Reading either while the slot is empty fails inside the base GetComponent, so test has*
/// first. Add, Replace and Remove return this so calls can chain, for example
/// entity.AddDamage(10f).AddCooldown(2f).
/// </summary>
public sealed class BossEntity : Entitas.Entity, Common.ToStrings.Abstract.INamedEntity, Entitas.IEntity, Entitas.IAERC, IActiveElementEntity<BossEntity>, IAffectableEntity<BossEntity>, IAllyPositionEntity<BossEntity>, IAttackProjectileEntity<BossEntity>, IAttackProjectileGuaranteedEntity, IBossDependantEntity, ICastDurationEntity<BossEntity>, ICastIndexEntity<BossEntity>, ICastLeftEntity<BossEntity>, ICooldownEntity<BossEntity>, ICooldownDurationEntity<BossEntity>, ICooldownLeftEntity<BossEntity>, ICooldownUpEntity, IDamageEntity<BossEntity>, IDelayEntity<BossEntity>, IDelayDurationEntity<BossEntity>, IDelayedActionEntity<BossEntity>, IDestroyTimerEntity<BossEntity>, IEffectsEntity<BossEntity>, IFrameDelayEntity<BossEntity>, IGameObjEntity<BossEntity>, IGuaranteedEffectsEntity<BossEntity>, IPromiseHandleEntity<BossEntity>, ITargetAllyPositionsEntity<BossEntity>, IWorldPositionEntity<BossEntity> {

    /// <summary>
    /// Created on the first ToString call and kept for the life of this entity object. Later calls
    /// reuse this one printer, which is bound to this instance.
    /// </summary>
    private Common.ToStrings.Abstract.EntityPrinter _printer;

    /// <summary>
    /// Builds the label through the printer on every call. InvalidateCache runs right before
    /// BuildToString, so the text is rebuilt each time rather than handed back from an earlier
    /// call.
    /// </summary>
    public override string ToString() {
        // Lazy creation, so an entity that is never printed never allocates a printer.
        if (this._printer == null) {
            this._printer = new Common.ToStrings.Abstract.EntityPrinter(this);
        }
        this._printer.InvalidateCache();
        return this._printer.BuildToString();
    }

    /// <summary>
    /// Picks one label from a component array. A single component gives its own type name.
    /// Otherwise the first type name containing "Ability" wins, and failing that the first name.
    /// Example: [Damage, AttackAbility, Cooldown] gives "AttackAbility", [Damage, Cooldown] gives
    /// "Damage", and [PlayAbility, AttackAbility] gives "PlayAbility", because the search follows
    /// array order.
    /// </summary>
    public string EntityName(Entitas.IComponent[] components) {
        // Only the single-component shortcut is inside the try. An exception there is logged and
        // the method falls through to the general path below instead of returning early.
        try {
            if (components.Length == 1) {
                return components[0].GetType().Name;
            }
        } catch (Exception e) {
            // Logs only the message text, with no stack trace. Execution then continues below with
            // the same array.
            Debug.LogError(e.Message);
        }

        // Type names are collected once in array order, so both searches on the next line walk the
        // same list. An empty array reaches this point with no names; FirstOrDefault then gives
        // null and First throws, so callers must pass at least one component.
        List<string> names = components.Select(x => x.GetType().Name).ToList();
        // String.Contains with a string argument compares ordinally, so a lower-case "ability"
        // inside a name would not count as a match.
        return names.FirstOrDefault(x => x.Contains("Ability")) ?? names.First();
    }

    /// <summary>
    /// Returns the base Entitas Entity text, which the ToString override above hides. Callers can
    /// reach that plain format without going through the printer.
    /// </summary>
    public string BaseToString() {
        return base.ToString();
    }

    /// <summary>
    /// True exactly when the Ability tag is attached. Assigning the value it already has does
    /// nothing; true attaches the tag and false detaches it.
    /// </summary>
    public bool isAbility {
        get { return HasComponent(BossComponentsLookup.Ability); }
        set {
            // This guard is required. The base AddComponent throws when the slot is filled and
            // RemoveComponent throws when it is empty, so without the guard a repeated isAbility =
            // true or isAbility = false would fail.
            if (value != isAbility) {
                // This local shadows the lower-case index property declared further down. Inside
                // every accessor and Add/Replace method here, index means the lookup integer,
                // never the Index component.
                var index = BossComponentsLookup.Ability;
                if (value) {
                    // The pool holds instances this entity kind returned when components were
                    // removed or replaced. Popping one avoids allocating a new object.
                    var componentPool = GetComponentPool(index);
                    // With an empty pool, the shared static instance is attached, so many entities
                    // can hold the very same object at once. Nothing per-entity may be stored on
                    // it.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.abilityComponent;

                    // AddComponent raises the entity's component-added notification. Groups and
                    // reactive systems watching Ability learn of the change this way, within this
                    // call.
                    AddComponent(index, component);
                }
                else {
                    // RemoveComponent returns the component to the pool for this index, so the
                    // next true assignment may pop it again. That includes the shared static
                    // instance.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Built once when BossEntity's static fields initialise and never reassigned. It is the
    /// fallback for isAbility whenever the pool is empty.
    /// </summary>
    static readonly Gameplay.Bosses.Ability abilityComponent = new Gameplay.Bosses.Ability();

    /// <summary>
    /// Returns the AbilityCustomData component object itself. With the slot empty, GetComponent
    /// fails, so check hasAbilityCustomData first.
    /// </summary>
    public Gameplay.Bosses.Common.AbilityCustomData abilityCustomData {
        get { return (Gameplay.Bosses.Common.AbilityCustomData)GetComponent(BossComponentsLookup.AbilityCustomData); }
    }

    /// <summary>
    /// Unwraps the stored list of NodeCustomData. The list is the very object passed to Add or
    /// Replace, not a copy, so edits made through it reach every holder of that list without
    /// raising any replaced notification.
    /// </summary>
    public System.Collections.Generic.List<Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.NodeCustomData> AbilityCustomData { get { return abilityCustomData.Value; } }

    public bool hasAbilityCustomData {
        get { return HasComponent(BossComponentsLookup.AbilityCustomData); }
    }

    /// <summary>
    /// Fails if the slot is already filled; use ReplaceAbilityCustomData to overwrite. The caller's
    /// list is stored by reference.
    /// </summary>
    public BossEntity AddAbilityCustomData(System.Collections.Generic.List<Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.NodeCustomData> newValue) {
        var index = BossComponentsLookup.AbilityCustomData;
        // CreateComponent may hand back a pooled instance still holding an older list. That is why
        // Value is overwritten before the component is attached.
        var component = (Gameplay.Bosses.Common.AbilityCustomData)CreateComponent(index, typeof(Gameplay.Bosses.Common.AbilityCustomData));
        component.Value = newValue;
        // Attaching after Value is set means add listeners already see the new list. AddComponent
        // also fails on an entity that has been destroyed.
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Works whether or not the slot is filled. The base ReplaceComponent adds the component when
    /// it is missing; otherwise it swaps in this fresh instance, returns the old one to the pool
    /// and raises a replaced notification, even when newValue is the same list as before.
    /// </summary>
    public BossEntity ReplaceAbilityCustomData(System.Collections.Generic.List<Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.NodeCustomData> newValue) {
        var index = BossComponentsLookup.AbilityCustomData;
        var component = (Gameplay.Bosses.Common.AbilityCustomData)CreateComponent(index, typeof(Gameplay.Bosses.Common.AbilityCustomData));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the slot is empty. The detached instance goes back to the pool, where a later
    /// CreateComponent may reuse it.
    /// </summary>
    public BossEntity RemoveAbilityCustomData() {
        RemoveComponent(BossComponentsLookup.AbilityCustomData);
        return this;
    }

    /// <summary>
    /// Tag toggle for ActivateFieldsAbility, using the same guarded add and remove path as
    /// isAbility. Tags are independent slots, so setting this one leaves isAbility and every other
    /// tag unchanged.
    /// </summary>
    public bool isActivateFieldsAbility {
        get { return HasComponent(BossComponentsLookup.ActivateFieldsAbility); }
        set {
            if (value != isActivateFieldsAbility) {
                var index = BossComponentsLookup.ActivateFieldsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.activateFieldsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared fallback ActivateFieldsAbility instance. Several entities may hold it at the same
    /// time.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.ActivateFieldsAbility activateFieldsAbilityComponent = new CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.ActivateFieldsAbility();

    /// <summary>
    /// Reports and sets the ActiveAbility tag. Assigning false while it is already false returns
    /// early instead of reaching RemoveComponent, which would fail on an empty slot.
    /// </summary>
    public bool isActiveAbility {
        get { return HasComponent(BossComponentsLookup.ActiveAbility); }
        set {
            if (value != isActiveAbility) {
                var index = BossComponentsLookup.ActiveAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.activeAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ActiveAbility instance, used only when the pool for its index has nothing to pop.
    /// </summary>
    static readonly Gameplay.Bosses.AbilityScenarios.ActiveAbility activeAbilityComponent = new Gameplay.Bosses.AbilityScenarios.ActiveAbility();

    /// <summary>
    /// Active and ActiveAbility use separate lookup indices. Setting one never changes the other,
    /// so code that needs both must set both.
    /// </summary>
    public bool isActive {
        get { return HasComponent(BossComponentsLookup.Active); }
        set {
            if (value != isActive) {
                var index = BossComponentsLookup.Active;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.activeComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The setter may attach a pooled instance instead of this one, so never compare a component to
    /// this field to test the tag; use isActive.
    /// </summary>
    static readonly Gameplay.Bosses.Common.Active activeComponent = new Gameplay.Bosses.Common.Active();

    /// <summary>
    /// Component holding the active element. Reading it while the slot is empty fails inside
    /// GetComponent.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement activeElement {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement)GetComponent(BossComponentsLookup.ActiveElement); }
    }

    /// <summary>
    /// Unwraps the stored Mechanics.Element by going through activeElement, so the same presence
    /// rule applies.
    /// </summary>
    public Mechanics.Element ActiveElement { get { return activeElement.Value; } }

    public bool hasActiveElement {
        get { return HasComponent(BossComponentsLookup.ActiveElement); }
    }

    /// <summary>
    /// Attaches a new ActiveElement carrying newValue. A second Add without a Remove in between
    /// fails, because each slot holds at most one component.
    /// </summary>
    public BossEntity AddActiveElement(Mechanics.Element newValue) {
        var index = BossComponentsLookup.ActiveElement;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Use this to switch elements while the component stays attached. Each call raises a replaced
    /// notification that systems reacting to ActiveElement receive, even when the element is the
    /// same as before.
    /// </summary>
    public BossEntity ReplaceActiveElement(Mechanics.Element newValue) {
        var index = BossComponentsLookup.ActiveElement;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// After detaching, reading ActiveElement fails until Add or Replace runs again.
    /// </summary>
    public BossEntity RemoveActiveElement() {
        RemoveComponent(BossComponentsLookup.ActiveElement);
        return this;
    }

    /// <summary>
    /// Returns the Affectable component wrapper, not the IAffectable it carries; use Affectable for
    /// that.
    /// </summary>
    public Gameplay.Components.Affectable affectable {
        get { return (Gameplay.Components.Affectable)GetComponent(BossComponentsLookup.Affectable); }
    }

    /// <summary>
    /// Returns the stored IAffectable exactly as given. Nothing here checks it for null.
    /// </summary>
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Affectable { get { return affectable.Value; } }

    public bool hasAffectable {
        get { return HasComponent(BossComponentsLookup.Affectable); }
    }

    /// <summary>
    /// Requires an empty slot. A null newValue is accepted and stored, so readers of Affectable
    /// must handle null themselves.
    /// </summary>
    public BossEntity AddAffectable(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = BossComponentsLookup.Affectable;
        var component = (Gameplay.Components.Affectable)CreateComponent(index, typeof(Gameplay.Components.Affectable));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Keeps the slot filled the whole time, so only a replaced notification is raised, with no
    /// removal in between.
    /// </summary>
    public BossEntity ReplaceAffectable(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = BossComponentsLookup.Affectable;
        var component = (Gameplay.Components.Affectable)CreateComponent(index, typeof(Gameplay.Components.Affectable));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no Affectable is attached. Afterwards hasAffectable is false.
    /// </summary>
    public BossEntity RemoveAffectable() {
        RemoveComponent(BossComponentsLookup.Affectable);
        return this;
    }

    /// <summary>
    /// Tag toggle for the ally variant of ApplyEffectOnAbility. It has its own index, so it can sit
    /// alongside isApplyEffectOnAbility, and neither setter touches the other.
    /// </summary>
    public bool isAllyApplyEffectOnAbility {
        get { return HasComponent(BossComponentsLookup.AllyApplyEffectOnAbility); }
        set {
            if (value != isAllyApplyEffectOnAbility) {
                var index = BossComponentsLookup.AllyApplyEffectOnAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyApplyEffectOnAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllyApplyEffectOnAbility instance, shared by all entities that receive it from an
    /// empty pool.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyApplyEffectOnAbility allyApplyEffectOnAbilityComponent = new Gameplay.Bosses.Common.AllyApplyEffectOnAbility();

    /// <summary>
    /// True while the AllyAttackAbility tag is attached. Writes go through the same no-op-on-equal
    /// guard, pool pop and static fallback as every other tag here.
    /// </summary>
    public bool isAllyAttackAbility {
        get { return HasComponent(BossComponentsLookup.AllyAttackAbility); }
        set {
            if (value != isAllyAttackAbility) {
                var index = BossComponentsLookup.AllyAttackAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyAttackAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared AllyAttackAbility instance, created once for the type. It is pushed into the pool
    /// like any other instance when removed.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyAttackAbility allyAttackAbilityComponent = new Gameplay.Bosses.Common.AllyAttackAbility();

    /// <summary>
    /// Tag toggle for AllyCastForDurationAbility. It is independent of CastForDurationAbility and
    /// of any CastDuration or CastLeft value; nothing here sets or clears those alongside it.
    /// </summary>
    public bool isAllyCastForDurationAbility {
        get { return HasComponent(BossComponentsLookup.AllyCastForDurationAbility); }
        set {
            if (value != isAllyCastForDurationAbility) {
                var index = BossComponentsLookup.AllyCastForDurationAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyCastForDurationAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllyCastForDurationAbility instance for the setter above.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyCastForDurationAbility allyCastForDurationAbilityComponent = new Gameplay.Bosses.Common.AllyCastForDurationAbility();

    /// <summary>
    /// Turning this on does not clear isAllyStartCast, so both tags may be present at once unless
    /// other code removes the start tag.
    /// </summary>
    public bool isAllyEndCast {
        get { return HasComponent(BossComponentsLookup.AllyEndCast); }
        set {
            if (value != isAllyEndCast) {
                var index = BossComponentsLookup.AllyEndCast;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyEndCastComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllyEndCast instance, used when no pooled one is available.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyEndCast allyEndCastComponent = new Gameplay.Bosses.Common.AllyEndCast();

    /// <summary>
    /// Tag toggle for AllyEndEmitEffectsAbility. Like isAllyEndCast, it has no link to its start
    /// counterpart, isAllyStartEmitEffectsAbility.
    /// </summary>
    public bool isAllyEndEmitEffectsAbility {
        get { return HasComponent(BossComponentsLookup.AllyEndEmitEffectsAbility); }
        set {
            if (value != isAllyEndEmitEffectsAbility) {
                var index = BossComponentsLookup.AllyEndEmitEffectsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyEndEmitEffectsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared AllyEndEmitEffectsAbility instance for the empty-pool case.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyEndEmitEffectsAbility allyEndEmitEffectsAbilityComponent = new Gameplay.Bosses.Common.AllyEndEmitEffectsAbility();

    /// <summary>
    /// Tag toggle for AllyPlayAbility. It is separate from isPlayAbility, which uses its own lookup
    /// index.
    /// </summary>
    public bool isAllyPlayAbility {
        get { return HasComponent(BossComponentsLookup.AllyPlayAbility); }
        set {
            if (value != isAllyPlayAbility) {
                var index = BossComponentsLookup.AllyPlayAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyPlayAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllyPlayAbility instance, created when the type initialises.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyPlayAbility allyPlayAbilityComponent = new Gameplay.Bosses.Common.AllyPlayAbility();

    /// <summary>
    /// Returns the AllyPositionComponent wrapper. The AllyPosition property unwraps the value it
    /// holds.
    /// </summary>
    public Gameplay.Bosses.Common.AllyPositionComponent allyPosition {
        get { return (Gameplay.Bosses.Common.AllyPositionComponent)GetComponent(BossComponentsLookup.AllyPosition); }
    }

    /// <summary>
    /// The single AllyPosition value. It has the same element type as the AllyPositions and
    /// TargetAllyPositions lists, but the three are separate slots and nothing here keeps them
    /// consistent.
    /// </summary>
    public CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition AllyPosition { get { return allyPosition.Value; } }

    public bool hasAllyPosition {
        get { return HasComponent(BossComponentsLookup.AllyPosition); }
    }

    /// <summary>
    /// Stores one AllyPosition. Fails if one is already attached; use ReplaceAllyPosition to change
    /// it.
    /// </summary>
    public BossEntity AddAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition newValue) {
        var index = BossComponentsLookup.AllyPosition;
        var component = (Gameplay.Bosses.Common.AllyPositionComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.AllyPositionComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the single AllyPosition and raises the add or replaced notification
    /// accordingly.
    /// </summary>
    public BossEntity ReplaceAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition newValue) {
        var index = BossComponentsLookup.AllyPosition;
        var component = (Gameplay.Bosses.Common.AllyPositionComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.AllyPositionComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no AllyPosition is attached. The AllyPositions list, if present, is left in
    /// place.
    /// </summary>
    public BossEntity RemoveAllyPosition() {
        RemoveComponent(BossComponentsLookup.AllyPosition);
        return this;
    }

    /// <summary>
    /// Component wrapping a list of AllyPosition entries. Reading it with the slot empty fails.
    /// </summary>
    public Gameplay.Bosses.Common.AllyPositionsComponent allyPositions {
        get { return (Gameplay.Bosses.Common.AllyPositionsComponent)GetComponent(BossComponentsLookup.AllyPositions); }
    }

    /// <summary>
    /// Returns the stored list itself. Adding to or removing from it changes the component's
    /// contents without any replaced notification; call ReplaceAllyPositions to signal a change.
    /// </summary>
    public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> AllyPositions { get { return allyPositions.Value; } }

    public bool hasAllyPositions {
        get { return HasComponent(BossComponentsLookup.AllyPositions); }
    }

    /// <summary>
    /// Stores the given list by reference. An empty list is accepted, so an attached AllyPositions
    /// component may still hold no entries.
    /// </summary>
    public BossEntity AddAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue) {
        var index = BossComponentsLookup.AllyPositions;
        var component = (Gameplay.Bosses.Common.AllyPositionsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.AllyPositionsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swapping in a new list object hands the previous component back to the pool. The old list
    /// itself is not cleared here.
    /// </summary>
    public BossEntity ReplaceAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue) {
        var index = BossComponentsLookup.AllyPositions;
        var component = (Gameplay.Bosses.Common.AllyPositionsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.AllyPositionsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the list component. Entries are not cleared; the list object just stops being
    /// referenced by this entity.
    /// </summary>
    public BossEntity RemoveAllyPositions() {
        RemoveComponent(BossComponentsLookup.AllyPositions);
        return this;
    }

    /// <summary>
    /// Tag toggle for AllySpawnAbility. Setting it true twice attaches only once, because the
    /// second assignment fails the inequality check.
    /// </summary>
    public bool isAllySpawnAbility {
        get { return HasComponent(BossComponentsLookup.AllySpawnAbility); }
        set {
            if (value != isAllySpawnAbility) {
                var index = BossComponentsLookup.AllySpawnAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allySpawnAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllySpawnAbility instance for the setter above.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllySpawnAbility allySpawnAbilityComponent = new Gameplay.Bosses.Common.AllySpawnAbility();

    /// <summary>
    /// Tag toggle for AllyStartCast. It is paired in name with isAllyEndCast, but the two setters
    /// share nothing.
    /// </summary>
    public bool isAllyStartCast {
        get { return HasComponent(BossComponentsLookup.AllyStartCast); }
        set {
            if (value != isAllyStartCast) {
                var index = BossComponentsLookup.AllyStartCast;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyStartCastComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared AllyStartCast instance used when the pool for its index is empty.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyStartCast allyStartCastComponent = new Gameplay.Bosses.Common.AllyStartCast();

    /// <summary>
    /// Tag toggle for AllyStartEmitEffectsAbility. It is independent of isAllyEndEmitEffectsAbility
    /// and of the EmitParams value.
    /// </summary>
    public bool isAllyStartEmitEffectsAbility {
        get { return HasComponent(BossComponentsLookup.AllyStartEmitEffectsAbility); }
        set {
            if (value != isAllyStartEmitEffectsAbility) {
                var index = BossComponentsLookup.AllyStartEmitEffectsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyStartEmitEffectsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllyStartEmitEffectsAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyStartEmitEffectsAbility allyStartEmitEffectsAbilityComponent = new Gameplay.Bosses.Common.AllyStartEmitEffectsAbility();

    /// <summary>
    /// Tag toggle for AllySummonAbility. It does not require or set AllyPosition, SummonPoint or
    /// SummonFx; those are separate components.
    /// </summary>
    public bool isAllySummonAbility {
        get { return HasComponent(BossComponentsLookup.AllySummonAbility); }
        set {
            if (value != isAllySummonAbility) {
                var index = BossComponentsLookup.AllySummonAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allySummonAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllySummonAbility instance, shared between entities.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllySummonAbility allySummonAbilityComponent = new Gameplay.Bosses.Common.AllySummonAbility();

    /// <summary>
    /// Tag toggle for AllyThrowCustomProjectileAbility. It is independent of
    /// isThrowCustomProjectileAbility and of any ProjectileParams value.
    /// </summary>
    public bool isAllyThrowCustomProjectileAbility {
        get { return HasComponent(BossComponentsLookup.AllyThrowCustomProjectileAbility); }
        set {
            if (value != isAllyThrowCustomProjectileAbility) {
                var index = BossComponentsLookup.AllyThrowCustomProjectileAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.allyThrowCustomProjectileAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AllyThrowCustomProjectileAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AllyThrowCustomProjectileAbility allyThrowCustomProjectileAbilityComponent = new Gameplay.Bosses.Common.AllyThrowCustomProjectileAbility();

    /// <summary>
    /// Tag toggle for AppearRequest. It is attached with true and detached with false, so a request
    /// stays set until some code assigns false.
    /// </summary>
    public bool isAppearRequest {
        get { return HasComponent(BossComponentsLookup.AppearRequest); }
        set {
            if (value != isAppearRequest) {
                var index = BossComponentsLookup.AppearRequest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.appearRequestComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Shared AppearRequest instance, used when no pooled one exists.
    /// </summary>
    static readonly Gameplay.Bosses.Magician.AppearRequest appearRequestComponent = new Gameplay.Bosses.Magician.AppearRequest();

    /// <summary>
    /// Tag toggle for ApplyEffectAbility. It sits in a different slot from ApplyEffectOnAbility and
    /// ApplyEffectOnCastPointAbility, so any combination of the three can be present.
    /// </summary>
    public bool isApplyEffectAbility {
        get { return HasComponent(BossComponentsLookup.ApplyEffectAbility); }
        set {
            if (value != isApplyEffectAbility) {
                var index = BossComponentsLookup.ApplyEffectAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.applyEffectAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ApplyEffectAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ApplyEffectAbility applyEffectAbilityComponent = new Gameplay.Bosses.Common.ApplyEffectAbility();

    /// <summary>
    /// Tag toggle for ApplyEffectOnAbility. Its ally counterpart is isAllyApplyEffectOnAbility.
    /// </summary>
    public bool isApplyEffectOnAbility {
        get { return HasComponent(BossComponentsLookup.ApplyEffectOnAbility); }
        set {
            if (value != isApplyEffectOnAbility) {
                var index = BossComponentsLookup.ApplyEffectOnAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.applyEffectOnAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ApplyEffectOnAbility instance for the empty-pool case.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ApplyEffectOnAbility applyEffectOnAbilityComponent = new Gameplay.Bosses.Common.ApplyEffectOnAbility();

    /// <summary>
    /// Tag toggle for ApplyEffectOnCastPointAbility. The WithoutCastPoint tag is a separate slot,
    /// and nothing here stops both from being set together.
    /// </summary>
    public bool isApplyEffectOnCastPointAbility {
        get { return HasComponent(BossComponentsLookup.ApplyEffectOnCastPointAbility); }
        set {
            if (value != isApplyEffectOnCastPointAbility) {
                var index = BossComponentsLookup.ApplyEffectOnCastPointAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.applyEffectOnCastPointAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ApplyEffectOnCastPointAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ApplyEffectOnCastPointAbility applyEffectOnCastPointAbilityComponent = new Gameplay.Bosses.Common.ApplyEffectOnCastPointAbility();

    /// <summary>
    /// Returns the ApplyEffectTargetComponent wrapper. With the slot empty, the GetComponent call
    /// fails.
    /// </summary>
    public Gameplay.Bosses.Common.ApplyEffectTargetComponent applyEffectTarget {
        get { return (Gameplay.Bosses.Common.ApplyEffectTargetComponent)GetComponent(BossComponentsLookup.ApplyEffectTarget); }
    }

    /// <summary>
    /// Unwraps the ApplyEffectTarget value from the Sequences.Nodes namespace.
    /// </summary>
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes.ApplyEffectTarget ApplyEffectTarget { get { return applyEffectTarget.Value; } }

    public bool hasApplyEffectTarget {
        get { return HasComponent(BossComponentsLookup.ApplyEffectTarget); }
    }

    /// <summary>
    /// Attaches the target. Fails if one is already present.
    /// </summary>
    public BossEntity AddApplyEffectTarget(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes.ApplyEffectTarget newValue) {
        var index = BossComponentsLookup.ApplyEffectTarget;
        var component = (Gameplay.Bosses.Common.ApplyEffectTargetComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.ApplyEffectTargetComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Changes the target in place and raises a replaced notification, or attaches it if it was
    /// absent.
    /// </summary>
    public BossEntity ReplaceApplyEffectTarget(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes.ApplyEffectTarget newValue) {
        var index = BossComponentsLookup.ApplyEffectTarget;
        var component = (Gameplay.Bosses.Common.ApplyEffectTargetComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.ApplyEffectTargetComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no ApplyEffectTarget is attached.
    /// </summary>
    public BossEntity RemoveApplyEffectTarget() {
        RemoveComponent(BossComponentsLookup.ApplyEffectTarget);
        return this;
    }

    /// <summary>
    /// Returns the ArtifactDurability component object, whose float sits in Value.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability artifactDurability {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability)GetComponent(BossComponentsLookup.ArtifactDurability); }
    }

    /// <summary>
    /// Current durability as a float. No range is enforced here, so zero, negative and NaN values
    /// are all stored and returned as given.
    /// </summary>
    public float ArtifactDurability { get { return artifactDurability.Value; } }

    public bool hasArtifactDurability {
        get { return HasComponent(BossComponentsLookup.ArtifactDurability); }
    }

    /// <summary>
    /// Sets the starting durability. Fails if durability is already attached; a later change goes
    /// through ReplaceArtifactDurability.
    /// </summary>
    public BossEntity AddArtifactDurability(float newValue) {
        var index = BossComponentsLookup.ArtifactDurability;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// For example, with durability 10 and ArtifactDurabilityStep 2, a caller passing
    /// ArtifactDurability - ArtifactDurabilityStep stores 8. This method only stores the number it
    /// receives; any subtraction happens at the caller.
    /// </summary>
    public BossEntity ReplaceArtifactDurability(float newValue) {
        var index = BossComponentsLookup.ArtifactDurability;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches durability. ArtifactDurabilityStep stays attached, because it is a separate
    /// component.
    /// </summary>
    public BossEntity RemoveArtifactDurability() {
        RemoveComponent(BossComponentsLookup.ArtifactDurability);
        return this;
    }

    /// <summary>
    /// Returns the ArtifactDurabilityStep component, a float kept apart from ArtifactDurability
    /// itself.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep artifactDurabilityStep {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep)GetComponent(BossComponentsLookup.ArtifactDurabilityStep); }
    }

    /// <summary>
    /// The step as a float. Nothing here ties it to ArtifactDurability or keeps it positive.
    /// </summary>
    public float ArtifactDurabilityStep { get { return artifactDurabilityStep.Value; } }

    public bool hasArtifactDurabilityStep {
        get { return HasComponent(BossComponentsLookup.ArtifactDurabilityStep); }
    }

    /// <summary>
    /// Attaches the step. Fails if a step is already present.
    /// </summary>
    public BossEntity AddArtifactDurabilityStep(float newValue) {
        var index = BossComponentsLookup.ArtifactDurabilityStep;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites the step. The old component instance returns to the pool.
    /// </summary>
    public BossEntity ReplaceArtifactDurabilityStep(float newValue) {
        var index = BossComponentsLookup.ArtifactDurabilityStep;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches only the step; the durability value remains.
    /// </summary>
    public BossEntity RemoveArtifactDurabilityStep() {
        RemoveComponent(BossComponentsLookup.ArtifactDurabilityStep);
        return this;
    }

    /// <summary>
    /// Returns the ArtifactId component holding an int.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId artifactId {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId)GetComponent(BossComponentsLookup.ArtifactId); }
    }

    /// <summary>
    /// Integer id, stored as given. Separate from FirstHeroArtifact, whose value has its own
    /// FirstHeroArtifactId type.
    /// </summary>
    public int ArtifactId { get { return artifactId.Value; } }

    public bool hasArtifactId {
        get { return HasComponent(BossComponentsLookup.ArtifactId); }
    }

    /// <summary>
    /// Attaches the id. Fails if one is already attached.
    /// </summary>
    public BossEntity AddArtifactId(int newValue) {
        var index = BossComponentsLookup.ArtifactId;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or changes the id and raises the matching add or replaced notification.
    /// </summary>
    public BossEntity ReplaceArtifactId(int newValue) {
        var index = BossComponentsLookup.ArtifactId;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if the entity has no ArtifactId.
    /// </summary>
    public BossEntity RemoveArtifactId() {
        RemoveComponent(BossComponentsLookup.ArtifactId);
        return this;
    }

    /// <summary>
    /// Tag toggle for AttackAbility. It is independent of AttackSettings, AttackProjectile and
    /// Damage, which carry values in their own slots.
    /// </summary>
    public bool isAttackAbility {
        get { return HasComponent(BossComponentsLookup.AttackAbility); }
        set {
            if (value != isAttackAbility) {
                var index = BossComponentsLookup.AttackAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.attackAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AttackAbility instance for the setter.
    /// </summary>
    static readonly Gameplay.Bosses.Common.AttackAbility attackAbilityComponent = new Gameplay.Bosses.Common.AttackAbility();

    /// <summary>
    /// Returns the AttackProjectile component wrapper.
    /// </summary>
    public Gameplay.Combat.Attacks.AttackProjectile attackProjectile {
        get { return (Gameplay.Combat.Attacks.AttackProjectile)GetComponent(BossComponentsLookup.AttackProjectile); }
    }

    /// <summary>
    /// Unwraps the AttackProjectileParams stored by Add or Replace.
    /// </summary>
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams AttackProjectile { get { return attackProjectile.Value; } }

    public bool hasAttackProjectile {
        get { return HasComponent(BossComponentsLookup.AttackProjectile); }
    }

    /// <summary>
    /// Attaches projectile parameters. Fails if present; the tag isAttackProjectileGuaranteed lives
    /// in a separate slot and is not set here.
    /// </summary>
    public BossEntity AddAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue) {
        var index = BossComponentsLookup.AttackProjectile;
        var component = (Gameplay.Combat.Attacks.AttackProjectile)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackProjectile));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swaps the parameters, or adds them when missing.
    /// </summary>
    public BossEntity ReplaceAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue) {
        var index = BossComponentsLookup.AttackProjectile;
        var component = (Gameplay.Combat.Attacks.AttackProjectile)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackProjectile));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the parameters. isAttackProjectileGuaranteed is left as it was.
    /// </summary>
    public BossEntity RemoveAttackProjectile() {
        RemoveComponent(BossComponentsLookup.AttackProjectile);
        return this;
    }

    /// <summary>
    /// Tag toggle for AttackProjectileGuaranteed. It is separate from the AttackProjectile value
    /// and from GuaranteedEffects.
    /// </summary>
    public bool isAttackProjectileGuaranteed {
        get { return HasComponent(BossComponentsLookup.AttackProjectileGuaranteed); }
        set {
            if (value != isAttackProjectileGuaranteed) {
                var index = BossComponentsLookup.AttackProjectileGuaranteed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.attackProjectileGuaranteedComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AttackProjectileGuaranteed instance.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.AttackProjectileGuaranteed attackProjectileGuaranteedComponent = new Gameplay.Combat.Attacks.AttackProjectileGuaranteed();

    /// <summary>
    /// Returns the AttackSettingsComponent wrapper.
    /// </summary>
    public Gameplay.Combat.Attacks.AttackSettingsComponent attackSettings {
        get { return (Gameplay.Combat.Attacks.AttackSettingsComponent)GetComponent(BossComponentsLookup.AttackSettings); }
    }

    /// <summary>
    /// Unwraps the stored AttackSettings. Reading it with the slot empty fails.
    /// </summary>
    public CodeBase.Gameplay.BehaviourModules.Common.AttackSettings AttackSettings { get { return attackSettings.Value; } }

    public bool hasAttackSettings {
        get { return HasComponent(BossComponentsLookup.AttackSettings); }
    }

    /// <summary>
    /// Attaches attack settings. Fails if settings are already attached.
    /// </summary>
    public BossEntity AddAttackSettings(CodeBase.Gameplay.BehaviourModules.Common.AttackSettings newValue) {
        var index = BossComponentsLookup.AttackSettings;
        var component = (Gameplay.Combat.Attacks.AttackSettingsComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackSettingsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Overwrites or adds the settings in one call.
    /// </summary>
    public BossEntity ReplaceAttackSettings(CodeBase.Gameplay.BehaviourModules.Common.AttackSettings newValue) {
        var index = BossComponentsLookup.AttackSettings;
        var component = (Gameplay.Combat.Attacks.AttackSettingsComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackSettingsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no settings are attached.
    /// </summary>
    public BossEntity RemoveAttackSettings() {
        RemoveComponent(BossComponentsLookup.AttackSettings);
        return this;
    }

    /// <summary>
    /// Tag toggle for AutoParryArtifact. It is unrelated in code to ArtifactId or
    /// FirstHeroArtifact; nothing here sets them together.
    /// </summary>
    public bool isAutoParryArtifact {
        get { return HasComponent(BossComponentsLookup.AutoParryArtifact); }
        set {
            if (value != isAutoParryArtifact) {
                var index = BossComponentsLookup.AutoParryArtifact;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.autoParryArtifactComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback AutoParryArtifact instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AutoParryArtifact autoParryArtifactComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AutoParryArtifact();

    /// <summary>
    /// Returns the BasicDamageEffectCounter component, which wraps an EffectDescription.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter basicDamageEffectCounter {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter)GetComponent(BossComponentsLookup.BasicDamageEffectCounter); }
    }

    /// <summary>
    /// Unwraps the EffectDescription. It is the same type as BasicStatusCounter's value, but lives
    /// in its own slot.
    /// </summary>
    public Gameplay.EffectProcessing.EffectDescription BasicDamageEffectCounter { get { return basicDamageEffectCounter.Value; } }

    public bool hasBasicDamageEffectCounter {
        get { return HasComponent(BossComponentsLookup.BasicDamageEffectCounter); }
    }

    /// <summary>
    /// Attaches the description. Fails if the slot is filled.
    /// </summary>
    public BossEntity AddBasicDamageEffectCounter(Gameplay.EffectProcessing.EffectDescription newValue) {
        var index = BossComponentsLookup.BasicDamageEffectCounter;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the description and raises the matching notification.
    /// </summary>
    public BossEntity ReplaceBasicDamageEffectCounter(Gameplay.EffectProcessing.EffectDescription newValue) {
        var index = BossComponentsLookup.BasicDamageEffectCounter;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the component is missing.
    /// </summary>
    public BossEntity RemoveBasicDamageEffectCounter() {
        RemoveComponent(BossComponentsLookup.BasicDamageEffectCounter);
        return this;
    }

    /// <summary>
    /// Returns the BasicStatusCounter component wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter basicStatusCounter {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter)GetComponent(BossComponentsLookup.BasicStatusCounter); }
    }

    /// <summary>
    /// Unwraps the stored EffectDescription.
    /// </summary>
    public Gameplay.EffectProcessing.EffectDescription BasicStatusCounter { get { return basicStatusCounter.Value; } }

    public bool hasBasicStatusCounter {
        get { return HasComponent(BossComponentsLookup.BasicStatusCounter); }
    }

    /// <summary>
    /// Attaches the description. A second Add without a Remove fails.
    /// </summary>
    public BossEntity AddBasicStatusCounter(Gameplay.EffectProcessing.EffectDescription newValue) {
        var index = BossComponentsLookup.BasicStatusCounter;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or replaces; the previous instance goes back to the pool.
    /// </summary>
    public BossEntity ReplaceBasicStatusCounter(Gameplay.EffectProcessing.EffectDescription newValue) {
        var index = BossComponentsLookup.BasicStatusCounter;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if nothing is attached.
    /// </summary>
    public BossEntity RemoveBasicStatusCounter() {
        RemoveComponent(BossComponentsLookup.BasicStatusCounter);
        return this;
    }

    /// <summary>
    /// Tag toggle for BloodPool. It uses the same guarded pool and static-instance path as the
    /// other tags.
    /// </summary>
    public bool isBloodPool {
        get { return HasComponent(BossComponentsLookup.BloodPool); }
        set {
            if (value != isBloodPool) {
                var index = BossComponentsLookup.BloodPool;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.bloodPoolComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback BloodPool instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.BloodPool bloodPoolComponent = new Gameplay.Bosses.Midgets.BloodPool();

    /// <summary>
    /// Returns the listener component. Its list is exposed as a lower-case value field, and unlike
    /// the other value components there is no capitalised shortcut property for it.
    /// </summary>
    public BossActiveElementListenerComponent bossActiveElementListener {
        get { return (BossActiveElementListenerComponent)GetComponent(BossComponentsLookup.BossActiveElementListener); }
    }

    /// <summary>
    /// Test this before reading bossActiveElementListener; the getter above fails on an empty slot.
    /// </summary>
    public bool hasBossActiveElementListener {
        get { return HasComponent(BossComponentsLookup.BossActiveElementListener); }
    }

    /// <summary>
    /// Attaches the whole list at once. Fails if the component exists; to append one listener, use
    /// the overload taking a single IBossActiveElementListener.
    /// </summary>
    public BossEntity AddBossActiveElementListener(System.Collections.Generic.List<IBossActiveElementListener> newValue) {
        var index = BossComponentsLookup.BossActiveElementListener;
        var component = (BossActiveElementListenerComponent)CreateComponent(index, typeof(BossActiveElementListenerComponent));
        // Assigns the caller's list by reference. The single-entry helpers below later mutate this
        // same list in place.
        component.value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the whole list. The helpers below call this with the same list object, only to
    /// raise a replaced notification after mutating it.
    /// </summary>
    public BossEntity ReplaceBossActiveElementListener(System.Collections.Generic.List<IBossActiveElementListener> newValue) {
        var index = BossComponentsLookup.BossActiveElementListener;
        var component = (BossActiveElementListenerComponent)CreateComponent(index, typeof(BossActiveElementListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no listener component is attached. The list object is not cleared here.
    /// </summary>
    public BossEntity RemoveBossActiveElementListener() {
        RemoveComponent(BossComponentsLookup.BossActiveElementListener);
        return this;
    }

    /// <summary>
    /// Appends one listener. If the component exists, its current list is reused; otherwise a new
    /// list is made and the component is added through ReplaceBossActiveElementListener. Duplicates
    /// are not checked, so adding A twice leaves [A, A].
    /// </summary>
    public void AddBossActiveElementListener(IBossActiveElementListener value) {
        // Branching on hasBossActiveElementListener avoids the failing getter on an empty slot.
        var list = hasBossActiveElementListener
            ? bossActiveElementListener.value
            : new System.Collections.Generic.List<IBossActiveElementListener>();
        // The list is mutated before the replace call, so listeners of the replaced notification
        // already see the new entry.
        list.Add(value);
        // Replace rather than Add, because Add would fail when the component was already attached.
        // Replace covers both the first listener and later ones.
        ReplaceBossActiveElementListener(list);
    }

    /// <summary>
    /// Drops one listener. The component must be present, because the getter on the next line fails
    /// otherwise. Example: list [A, B]; removing A leaves [B] and raises a replaced notification;
    /// removing B then empties the list and, by default, detaches the component.
    /// </summary>
    public void RemoveBossActiveElementListener(IBossActiveElementListener value, bool removeComponentWhenEmpty = true) {
        // Works on the stored list object in place, not on a copy.
        var list = bossActiveElementListener.value;
        // List.Remove drops only the first match, so [A, A] minus A leaves [A]. A listener not in
        // the list leaves it unchanged, but the code below still runs.
        list.Remove(value);
        // When removeComponentWhenEmpty is false, an empty list stays attached and
        // hasBossActiveElementListener keeps returning true.
        if (removeComponentWhenEmpty && list.Count == 0) {
            // Detaching the empty component returns it to the pool, so a later
            // AddBossActiveElementListener(value) starts with a new list.
            RemoveBossActiveElementListener();
        } else {
            // Re-sets the same list to raise a replaced notification. This also runs when Remove
            // found nothing to drop.
            ReplaceBossActiveElementListener(list);
        }
    }

    /// <summary>
    /// Tag toggle for BossDependant. Entitas only records the tag; what depends on it lives in code
    /// outside this class.
    /// </summary>
    public bool isBossDependant {
        get { return HasComponent(BossComponentsLookup.BossDependant); }
        set {
            if (value != isBossDependant) {
                var index = BossComponentsLookup.BossDependant;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.bossDependantComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback BossDependant instance.
    /// </summary>
    static readonly Gameplay.Bosses.BossDependant bossDependantComponent = new Gameplay.Bosses.BossDependant();

    /// <summary>
    /// Tag toggle for BossSpellObject. Setting the value it already has is a no-op.
    /// </summary>
    public bool isBossSpellObject {
        get { return HasComponent(BossComponentsLookup.BossSpellObject); }
        set {
            if (value != isBossSpellObject) {
                var index = BossComponentsLookup.BossSpellObject;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.bossSpellObjectComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback BossSpellObject instance.
    /// </summary>
    static readonly Gameplay.Bosses.BossSpellObject bossSpellObjectComponent = new Gameplay.Bosses.BossSpellObject();

    /// <summary>
    /// Tag toggle for Broken. Nothing here links it to ArtifactDurability, so durability can reach
    /// any value with Broken unset, and vice versa.
    /// </summary>
    public bool isBroken {
        get { return HasComponent(BossComponentsLookup.Broken); }
        set {
            if (value != isBroken) {
                var index = BossComponentsLookup.Broken;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.brokenComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback Broken instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Broken brokenComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Broken();

    /// <summary>
    /// Returns the BulletPrefabComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.BulletPrefabComponent bulletPrefab {
        get { return (Gameplay.Bosses.Common.BulletPrefabComponent)GetComponent(BossComponentsLookup.BulletPrefab); }
    }

    /// <summary>
    /// Unwraps the stored Bullet reference. Nothing is instantiated here; the reference is returned
    /// as stored.
    /// </summary>
    public CodeBase.Gameplay.Projectiles.Views.Bullet BulletPrefab { get { return bulletPrefab.Value; } }

    public bool hasBulletPrefab {
        get { return HasComponent(BossComponentsLookup.BulletPrefab); }
    }

    /// <summary>
    /// Attaches the prefab reference. Fails if one is already set.
    /// </summary>
    public BossEntity AddBulletPrefab(CodeBase.Gameplay.Projectiles.Views.Bullet newValue) {
        var index = BossComponentsLookup.BulletPrefab;
        var component = (Gameplay.Bosses.Common.BulletPrefabComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.BulletPrefabComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swaps the prefab, or adds it when missing.
    /// </summary>
    public BossEntity ReplaceBulletPrefab(CodeBase.Gameplay.Projectiles.Views.Bullet newValue) {
        var index = BossComponentsLookup.BulletPrefab;
        var component = (Gameplay.Bosses.Common.BulletPrefabComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.BulletPrefabComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no prefab is attached.
    /// </summary>
    public BossEntity RemoveBulletPrefab() {
        RemoveComponent(BossComponentsLookup.BulletPrefab);
        return this;
    }

    /// <summary>
    /// Returns the CancelAttackChance component object.
    /// </summary>
    public Gameplay.Bosses.Midgets.CancelAttackChance cancelAttackChance {
        get { return (Gameplay.Bosses.Midgets.CancelAttackChance)GetComponent(BossComponentsLookup.CancelAttackChance); }
    }

    /// <summary>
    /// The chance as a float. No clamping happens here, so values outside 0..1 are stored and
    /// returned as given.
    /// </summary>
    public float CancelAttackChance { get { return cancelAttackChance.Value; } }

    public bool hasCancelAttackChance {
        get { return HasComponent(BossComponentsLookup.CancelAttackChance); }
    }

    /// <summary>
    /// Attaches the chance. Fails if present.
    /// </summary>
    public BossEntity AddCancelAttackChance(float newValue) {
        var index = BossComponentsLookup.CancelAttackChance;
        var component = (Gameplay.Bosses.Midgets.CancelAttackChance)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.CancelAttackChance));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Overwrites the chance. For example, after ReplaceCancelAttackChance(0.25f),
    /// CancelAttackChance reads 0.25.
    /// </summary>
    public BossEntity ReplaceCancelAttackChance(float newValue) {
        var index = BossComponentsLookup.CancelAttackChance;
        var component = (Gameplay.Bosses.Midgets.CancelAttackChance)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.CancelAttackChance));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no chance is attached.
    /// </summary>
    public BossEntity RemoveCancelAttackChance() {
        RemoveComponent(BossComponentsLookup.CancelAttackChance);
        return this;
    }

    /// <summary>
    /// Returns the CancelledAttacks component, an int wrapper.
    /// </summary>
    public Gameplay.Bosses.Midgets.CancelledAttacks cancelledAttacks {
        get { return (Gameplay.Bosses.Midgets.CancelledAttacks)GetComponent(BossComponentsLookup.CancelledAttacks); }
    }

    /// <summary>
    /// Count as an int. It is not capped here against MaxCancelledAttacks; any comparison happens
    /// in the caller.
    /// </summary>
    public int CancelledAttacks { get { return cancelledAttacks.Value; } }

    public bool hasCancelledAttacks {
        get { return HasComponent(BossComponentsLookup.CancelledAttacks); }
    }

    /// <summary>
    /// Attaches the starting count. Fails if a count exists; start from 0 with
    /// AddCancelledAttacks(0).
    /// </summary>
    public BossEntity AddCancelledAttacks(int newValue) {
        var index = BossComponentsLookup.CancelledAttacks;
        var component = (Gameplay.Bosses.Midgets.CancelledAttacks)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.CancelledAttacks));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replaces the count. For example, ReplaceCancelledAttacks(CancelledAttacks + 1) on a count of
    /// 2 stores 3. The increment is the caller's, not this method's.
    /// </summary>
    public BossEntity ReplaceCancelledAttacks(int newValue) {
        var index = BossComponentsLookup.CancelledAttacks;
        var component = (Gameplay.Bosses.Midgets.CancelledAttacks)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.CancelledAttacks));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the counter is not attached. MaxCancelledAttacks is unaffected.
    /// </summary>
    public BossEntity RemoveCancelledAttacks() {
        RemoveComponent(BossComponentsLookup.CancelledAttacks);
        return this;
    }

    /// <summary>
    /// Tag toggle for CannonballRepelBuffZone. It is separate from the SpawnWatcher tag that
    /// follows.
    /// </summary>
    public bool isCannonballRepelBuffZone {
        get { return HasComponent(BossComponentsLookup.CannonballRepelBuffZone); }
        set {
            if (value != isCannonballRepelBuffZone) {
                var index = BossComponentsLookup.CannonballRepelBuffZone;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.cannonballRepelBuffZoneComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CannonballRepelBuffZone instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.CannonballRepelBuffZone cannonballRepelBuffZoneComponent = new CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.CannonballRepelBuffZone();

    /// <summary>
    /// Tag toggle for CannonballRepelBuffZoneSpawnWatcher. Setting it does not set or clear
    /// CannonballRepelBuffZone.
    /// </summary>
    public bool isCannonballRepelBuffZoneSpawnWatcher {
        get { return HasComponent(BossComponentsLookup.CannonballRepelBuffZoneSpawnWatcher); }
        set {
            if (value != isCannonballRepelBuffZoneSpawnWatcher) {
                var index = BossComponentsLookup.CannonballRepelBuffZoneSpawnWatcher;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.cannonballRepelBuffZoneSpawnWatcherComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CannonballRepelBuffZoneSpawnWatcher instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.CannonballRepelBuffZoneSpawnWatcher cannonballRepelBuffZoneSpawnWatcherComponent = new CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.CannonballRepelBuffZoneSpawnWatcher();

    /// <summary>
    /// Returns the CastDuration component object.
    /// </summary>
    public Gameplay.Spellcast.CastDuration castDuration {
        get { return (Gameplay.Spellcast.CastDuration)GetComponent(BossComponentsLookup.CastDuration); }
    }

    /// <summary>
    /// Total cast time as a float. It is kept in a separate slot from CastLeft, and nothing here
    /// keeps CastLeft at or below it.
    /// </summary>
    public float CastDuration { get { return castDuration.Value; } }

    public bool hasCastDuration {
        get { return HasComponent(BossComponentsLookup.CastDuration); }
    }

    /// <summary>
    /// Attaches the duration. Fails if the entity already has one.
    /// </summary>
    public BossEntity AddCastDuration(float newValue) {
        var index = BossComponentsLookup.CastDuration;
        var component = (Gameplay.Spellcast.CastDuration)CreateComponent(index, typeof(Gameplay.Spellcast.CastDuration));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites the duration.
    /// </summary>
    public BossEntity ReplaceCastDuration(float newValue) {
        var index = BossComponentsLookup.CastDuration;
        var component = (Gameplay.Spellcast.CastDuration)CreateComponent(index, typeof(Gameplay.Spellcast.CastDuration));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the duration only; CastLeft, if present, stays.
    /// </summary>
    public BossEntity RemoveCastDuration() {
        RemoveComponent(BossComponentsLookup.CastDuration);
        return this;
    }

    /// <summary>
    /// Tag toggle for CastForDurationAbility. Independent of the CastDuration value above.
    /// </summary>
    public bool isCastForDurationAbility {
        get { return HasComponent(BossComponentsLookup.CastForDurationAbility); }
        set {
            if (value != isCastForDurationAbility) {
                var index = BossComponentsLookup.CastForDurationAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.castForDurationAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CastForDurationAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.CastForDurationAbility castForDurationAbilityComponent = new Gameplay.Bosses.Common.CastForDurationAbility();

    /// <summary>
    /// Returns the CastIndex component, an int wrapper distinct from the Index component.
    /// </summary>
    public Gameplay.Bosses.Common.CastIndex castIndex {
        get { return (Gameplay.Bosses.Common.CastIndex)GetComponent(BossComponentsLookup.CastIndex); }
    }

    /// <summary>
    /// The int stored by Add or Replace. No bounds are checked here.
    /// </summary>
    public int CastIndex { get { return castIndex.Value; } }

    public bool hasCastIndex {
        get { return HasComponent(BossComponentsLookup.CastIndex); }
    }

    /// <summary>
    /// Attaches the cast index. Fails if present.
    /// </summary>
    public BossEntity AddCastIndex(int newValue) {
        var index = BossComponentsLookup.CastIndex;
        var component = (Gameplay.Bosses.Common.CastIndex)CreateComponent(index, typeof(Gameplay.Bosses.Common.CastIndex));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the cast index and raises the matching notification.
    /// </summary>
    public BossEntity ReplaceCastIndex(int newValue) {
        var index = BossComponentsLookup.CastIndex;
        var component = (Gameplay.Bosses.Common.CastIndex)CreateComponent(index, typeof(Gameplay.Bosses.Common.CastIndex));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no cast index is attached.
    /// </summary>
    public BossEntity RemoveCastIndex() {
        RemoveComponent(BossComponentsLookup.CastIndex);
        return this;
    }

    /// <summary>
    /// Returns the CastLeft component object.
    /// </summary>
    public Gameplay.Spellcast.CastLeft castLeft {
        get { return (Gameplay.Spellcast.CastLeft)GetComponent(BossComponentsLookup.CastLeft); }
    }

    /// <summary>
    /// Remaining cast time as a float. Zero and negative values are stored as given.
    /// </summary>
    public float CastLeft { get { return castLeft.Value; } }

    public bool hasCastLeft {
        get { return HasComponent(BossComponentsLookup.CastLeft); }
    }

    /// <summary>
    /// Attaches the remaining time. Calling AddCastLeft(2f) when CastLeft already exists fails,
    /// while ReplaceCastLeft(2f) would simply swap the value.
    /// </summary>
    public BossEntity AddCastLeft(float newValue) {
        var index = BossComponentsLookup.CastLeft;
        var component = (Gameplay.Spellcast.CastLeft)CreateComponent(index, typeof(Gameplay.Spellcast.CastLeft));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Typically called with a decreasing number. For example, CastLeft 1.5 with a step of 0.5
    /// passed in gives 1.0; the arithmetic is done by the caller.
    /// </summary>
    public BossEntity ReplaceCastLeft(float newValue) {
        var index = BossComponentsLookup.CastLeft;
        var component = (Gameplay.Spellcast.CastLeft)CreateComponent(index, typeof(Gameplay.Spellcast.CastLeft));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches remaining time; CastDuration is untouched.
    /// </summary>
    public BossEntity RemoveCastLeft() {
        RemoveComponent(BossComponentsLookup.CastLeft);
        return this;
    }

    /// <summary>
    /// Tag toggle for ChanneledBeamAbility, using the same guarded path as the other tags.
    /// </summary>
    public bool isChanneledBeamAbility {
        get { return HasComponent(BossComponentsLookup.ChanneledBeamAbility); }
        set {
            if (value != isChanneledBeamAbility) {
                var index = BossComponentsLookup.ChanneledBeamAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.channeledBeamAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ChanneledBeamAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ChanneledBeamAbility channeledBeamAbilityComponent = new Gameplay.Bosses.Common.ChanneledBeamAbility();

    /// <summary>
    /// Returns the Cooldown component object.
    /// </summary>
    public Common.Timers.Cooldowns.Cooldown cooldown {
        get { return (Common.Timers.Cooldowns.Cooldown)GetComponent(BossComponentsLookup.Cooldown); }
    }

    /// <summary>
    /// Cooldown as a float. It is one of three separate cooldown slots, alongside CooldownDuration
    /// and CooldownLeft, and none of them is derived from the others here.
    /// </summary>
    public float Cooldown { get { return cooldown.Value; } }

    public bool hasCooldown {
        get { return HasComponent(BossComponentsLookup.Cooldown); }
    }

    /// <summary>
    /// Attaches the cooldown. Fails if the slot is filled.
    /// </summary>
    public BossEntity AddCooldown(float newValue) {
        var index = BossComponentsLookup.Cooldown;
        var component = (Common.Timers.Cooldowns.Cooldown)CreateComponent(index, typeof(Common.Timers.Cooldowns.Cooldown));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites the cooldown value.
    /// </summary>
    public BossEntity ReplaceCooldown(float newValue) {
        var index = BossComponentsLookup.Cooldown;
        var component = (Common.Timers.Cooldowns.Cooldown)CreateComponent(index, typeof(Common.Timers.Cooldowns.Cooldown));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no cooldown is attached.
    /// </summary>
    public BossEntity RemoveCooldown() {
        RemoveComponent(BossComponentsLookup.Cooldown);
        return this;
    }

    /// <summary>
    /// Returns the CooldownDuration component object.
    /// </summary>
    public Common.Timers.Cooldowns.CooldownDuration cooldownDuration {
        get { return (Common.Timers.Cooldowns.CooldownDuration)GetComponent(BossComponentsLookup.CooldownDuration); }
    }

    /// <summary>
    /// Full cooldown length as a float. CooldownLeft is not reset from it here.
    /// </summary>
    public float CooldownDuration { get { return cooldownDuration.Value; } }

    public bool hasCooldownDuration {
        get { return HasComponent(BossComponentsLookup.CooldownDuration); }
    }

    /// <summary>
    /// Attaches the duration. Fails if present.
    /// </summary>
    public BossEntity AddCooldownDuration(float newValue) {
        var index = BossComponentsLookup.CooldownDuration;
        var component = (Common.Timers.Cooldowns.CooldownDuration)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownDuration));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or replaces the duration without touching CooldownLeft, so CooldownLeft may end up
    /// larger than a shortened duration.
    /// </summary>
    public BossEntity ReplaceCooldownDuration(float newValue) {
        var index = BossComponentsLookup.CooldownDuration;
        var component = (Common.Timers.Cooldowns.CooldownDuration)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownDuration));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no duration is attached.
    /// </summary>
    public BossEntity RemoveCooldownDuration() {
        RemoveComponent(BossComponentsLookup.CooldownDuration);
        return this;
    }

    /// <summary>
    /// Returns the CooldownLeft component object.
    /// </summary>
    public Common.Timers.Cooldowns.CooldownLeft cooldownLeft {
        get { return (Common.Timers.Cooldowns.CooldownLeft)GetComponent(BossComponentsLookup.CooldownLeft); }
    }

    /// <summary>
    /// Remaining cooldown as a float, stored without clamping, so values below zero are returned as
    /// stored.
    /// </summary>
    public float CooldownLeft { get { return cooldownLeft.Value; } }

    public bool hasCooldownLeft {
        get { return HasComponent(BossComponentsLookup.CooldownLeft); }
    }

    /// <summary>
    /// Attaches the remaining time. Fails if present.
    /// </summary>
    public BossEntity AddCooldownLeft(float newValue) {
        var index = BossComponentsLookup.CooldownLeft;
        var component = (Common.Timers.Cooldowns.CooldownLeft)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownLeft));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// For example, restarting with CooldownDuration 3 means passing 3f here; the method itself
    /// copies nothing from CooldownDuration.
    /// </summary>
    public BossEntity ReplaceCooldownLeft(float newValue) {
        var index = BossComponentsLookup.CooldownLeft;
        var component = (Common.Timers.Cooldowns.CooldownLeft)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownLeft));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the remaining time only.
    /// </summary>
    public BossEntity RemoveCooldownLeft() {
        RemoveComponent(BossComponentsLookup.CooldownLeft);
        return this;
    }

    /// <summary>
    /// Tag toggle for CooldownUp. Nothing here sets it when CooldownLeft reaches zero, or clears it
    /// when a cooldown starts.
    /// </summary>
    public bool isCooldownUp {
        get { return HasComponent(BossComponentsLookup.CooldownUp); }
        set {
            if (value != isCooldownUp) {
                var index = BossComponentsLookup.CooldownUp;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.cooldownUpComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CooldownUp instance.
    /// </summary>
    static readonly Common.Timers.Cooldowns.CooldownUp cooldownUpComponent = new Common.Timers.Cooldowns.CooldownUp();

    /// <summary>
    /// Tag toggle for CounterSpellAbility. It is independent of the guard prefab and spawn point
    /// values below.
    /// </summary>
    public bool isCounterSpellAbility {
        get { return HasComponent(BossComponentsLookup.CounterSpellAbility); }
        set {
            if (value != isCounterSpellAbility) {
                var index = BossComponentsLookup.CounterSpellAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.counterSpellAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CounterSpellAbility instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellAbility counterSpellAbilityComponent = new CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellAbility();

    /// <summary>
    /// Returns the CounterSpellGuardPrefab component wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab counterSpellGuardPrefab {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab)GetComponent(BossComponentsLookup.CounterSpellGuardPrefab); }
    }

    /// <summary>
    /// Unwraps the stored MinionController reference.
    /// </summary>
    public Assets.CodeBase.View.Controllers.Enemies.MinionController CounterSpellGuardPrefab { get { return counterSpellGuardPrefab.Value; } }

    public bool hasCounterSpellGuardPrefab {
        get { return HasComponent(BossComponentsLookup.CounterSpellGuardPrefab); }
    }

    /// <summary>
    /// Attaches the prefab. Fails if already attached.
    /// </summary>
    public BossEntity AddCounterSpellGuardPrefab(Assets.CodeBase.View.Controllers.Enemies.MinionController newValue) {
        var index = BossComponentsLookup.CounterSpellGuardPrefab;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swaps the prefab, or adds it if missing.
    /// </summary>
    public BossEntity ReplaceCounterSpellGuardPrefab(Assets.CodeBase.View.Controllers.Enemies.MinionController newValue) {
        var index = BossComponentsLookup.CounterSpellGuardPrefab;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when nothing is attached.
    /// </summary>
    public BossEntity RemoveCounterSpellGuardPrefab() {
        RemoveComponent(BossComponentsLookup.CounterSpellGuardPrefab);
        return this;
    }

    /// <summary>
    /// Returns the component wrapping the list of spawn Transforms.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints counterSpellGuardSpawnPoints {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints)GetComponent(BossComponentsLookup.CounterSpellGuardSpawnPoints); }
    }

    /// <summary>
    /// Returns the stored list itself. Changes to it are not announced; call
    /// ReplaceCounterSpellGuardSpawnPoints to raise a notification.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.Transform> CounterSpellGuardSpawnPoints { get { return counterSpellGuardSpawnPoints.Value; } }

    public bool hasCounterSpellGuardSpawnPoints {
        get { return HasComponent(BossComponentsLookup.CounterSpellGuardSpawnPoints); }
    }

    /// <summary>
    /// Stores the caller's list by reference. An empty list is accepted.
    /// </summary>
    public BossEntity AddCounterSpellGuardSpawnPoints(System.Collections.Generic.List<UnityEngine.Transform> newValue) {
        var index = BossComponentsLookup.CounterSpellGuardSpawnPoints;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the list. The previous component returns to the pool.
    /// </summary>
    public BossEntity ReplaceCounterSpellGuardSpawnPoints(System.Collections.Generic.List<UnityEngine.Transform> newValue) {
        var index = BossComponentsLookup.CounterSpellGuardSpawnPoints;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the list. The Transforms themselves are not affected.
    /// </summary>
    public BossEntity RemoveCounterSpellGuardSpawnPoints() {
        RemoveComponent(BossComponentsLookup.CounterSpellGuardSpawnPoints);
        return this;
    }

    /// <summary>
    /// Tag toggle for CrowStormAbility. It is not cleared by isEndCrowStormRequest; the two are
    /// separate slots.
    /// </summary>
    public bool isCrowStormAbility {
        get { return HasComponent(BossComponentsLookup.CrowStormAbility); }
        set {
            if (value != isCrowStormAbility) {
                var index = BossComponentsLookup.CrowStormAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.crowStormAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CrowStormAbility instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CrowStormAbility crowStormAbilityComponent = new CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CrowStormAbility();

    /// <summary>
    /// Tag toggle for CrystalSwordArtifact. Independent of the artifact id and durability values.
    /// </summary>
    public bool isCrystalSwordArtifact {
        get { return HasComponent(BossComponentsLookup.CrystalSwordArtifact); }
        set {
            if (value != isCrystalSwordArtifact) {
                var index = BossComponentsLookup.CrystalSwordArtifact;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.crystalSwordArtifactComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback CrystalSwordArtifact instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.CrystalSwordArtifact crystalSwordArtifactComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.CrystalSwordArtifact();

    /// <summary>
    /// Returns the Damage component object.
    /// </summary>
    public Gameplay.Components.Damage damage {
        get { return (Gameplay.Components.Damage)GetComponent(BossComponentsLookup.Damage); }
    }

    /// <summary>
    /// Damage as a float, stored as given. Negative and zero values are accepted.
    /// </summary>
    public float Damage { get { return damage.Value; } }

    public bool hasDamage {
        get { return HasComponent(BossComponentsLookup.Damage); }
    }

    /// <summary>
    /// Attaches damage. Fails if the entity already carries it; use ReplaceDamage to change it.
    /// </summary>
    public BossEntity AddDamage(float newValue) {
        var index = BossComponentsLookup.Damage;
        var component = (Gameplay.Components.Damage)CreateComponent(index, typeof(Gameplay.Components.Damage));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites damage and raises the add or replaced notification.
    /// </summary>
    public BossEntity ReplaceDamage(float newValue) {
        var index = BossComponentsLookup.Damage;
        var component = (Gameplay.Components.Damage)CreateComponent(index, typeof(Gameplay.Components.Damage));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no Damage is attached.
    /// </summary>
    public BossEntity RemoveDamage() {
        RemoveComponent(BossComponentsLookup.Damage);
        return this;
    }

    /// <summary>
    /// Returns the DelayComponent object.
    /// </summary>
    public Common.Timers.Delays.DelayComponent delay {
        get { return (Common.Timers.Delays.DelayComponent)GetComponent(BossComponentsLookup.Delay); }
    }

    /// <summary>
    /// Delay as a float. It is a separate slot from DelayDuration, FrameDelay and DelayedAction.
    /// </summary>
    public float Delay { get { return delay.Value; } }

    public bool hasDelay {
        get { return HasComponent(BossComponentsLookup.Delay); }
    }

    /// <summary>
    /// Attaches the delay. Fails if one exists.
    /// </summary>
    public BossEntity AddDelay(float newValue) {
        var index = BossComponentsLookup.Delay;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the delay.
    /// </summary>
    public BossEntity ReplaceDelay(float newValue) {
        var index = BossComponentsLookup.Delay;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the delay only; any DelayedAction stays attached.
    /// </summary>
    public BossEntity RemoveDelay() {
        RemoveComponent(BossComponentsLookup.Delay);
        return this;
    }

    /// <summary>
    /// Returns the DelayDurationComponent object.
    /// </summary>
    public Common.Timers.Delays.DelayDurationComponent delayDuration {
        get { return (Common.Timers.Delays.DelayDurationComponent)GetComponent(BossComponentsLookup.DelayDuration); }
    }

    /// <summary>
    /// Total delay length as a float, with no link to Delay enforced here.
    /// </summary>
    public float DelayDuration { get { return delayDuration.Value; } }

    public bool hasDelayDuration {
        get { return HasComponent(BossComponentsLookup.DelayDuration); }
    }

    /// <summary>
    /// Attaches the duration. Fails if present.
    /// </summary>
    public BossEntity AddDelayDuration(float newValue) {
        var index = BossComponentsLookup.DelayDuration;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or replaces the duration.
    /// </summary>
    public BossEntity ReplaceDelayDuration(float newValue) {
        var index = BossComponentsLookup.DelayDuration;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no duration is attached.
    /// </summary>
    public BossEntity RemoveDelayDuration() {
        RemoveComponent(BossComponentsLookup.DelayDuration);
        return this;
    }

    /// <summary>
    /// Returns the DelayedAction component wrapper.
    /// </summary>
    public Common.Timers.Delays.DelayedAction delayedAction {
        get { return (Common.Timers.Delays.DelayedAction)GetComponent(BossComponentsLookup.DelayedAction); }
    }

    /// <summary>
    /// Returns the stored System.Action. Reading it does not invoke it, and it may be null if null
    /// was stored.
    /// </summary>
    public System.Action DelayedAction { get { return delayedAction.Value; } }

    public bool hasDelayedAction {
        get { return HasComponent(BossComponentsLookup.DelayedAction); }
    }

    /// <summary>
    /// Stores the delegate without calling it. A null delegate is accepted, so any later invoke
    /// should check for null.
    /// </summary>
    public BossEntity AddDelayedAction(System.Action newValue) {
        var index = BossComponentsLookup.DelayedAction;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swapping drops this entity's reference to the earlier delegate, which is not invoked here.
    /// </summary>
    public BossEntity ReplaceDelayedAction(System.Action newValue) {
        var index = BossComponentsLookup.DelayedAction;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the action without running it.
    /// </summary>
    public BossEntity RemoveDelayedAction() {
        RemoveComponent(BossComponentsLookup.DelayedAction);
        return this;
    }

    /// <summary>
    /// Returns the DestroyTimer component object.
    /// </summary>
    public Common.Timers.DestroyTimer.DestroyTimer destroyTimer {
        get { return (Common.Timers.DestroyTimer.DestroyTimer)GetComponent(BossComponentsLookup.DestroyTimer); }
    }

    /// <summary>
    /// Timer value as a float. Separate from LifeTime; nothing here links the two.
    /// </summary>
    public float DestroyTimer { get { return destroyTimer.Value; } }

    public bool hasDestroyTimer {
        get { return HasComponent(BossComponentsLookup.DestroyTimer); }
    }

    /// <summary>
    /// Attaches the timer. Fails if one is already set.
    /// </summary>
    public BossEntity AddDestroyTimer(float newValue) {
        var index = BossComponentsLookup.DestroyTimer;
        var component = (Common.Timers.DestroyTimer.DestroyTimer)CreateComponent(index, typeof(Common.Timers.DestroyTimer.DestroyTimer));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the timer value.
    /// </summary>
    public BossEntity ReplaceDestroyTimer(float newValue) {
        var index = BossComponentsLookup.DestroyTimer;
        var component = (Common.Timers.DestroyTimer.DestroyTimer)CreateComponent(index, typeof(Common.Timers.DestroyTimer.DestroyTimer));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no timer is attached. The entity itself is not destroyed by this call.
    /// </summary>
    public BossEntity RemoveDestroyTimer() {
        RemoveComponent(BossComponentsLookup.DestroyTimer);
        return this;
    }

    /// <summary>
    /// Tag toggle for DevastateAbility, using the same guarded add and remove as the other tags.
    /// </summary>
    public bool isDevastateAbility {
        get { return HasComponent(BossComponentsLookup.DevastateAbility); }
        set {
            if (value != isDevastateAbility) {
                var index = BossComponentsLookup.DevastateAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.devastateAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DevastateAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.DevastateAbility devastateAbilityComponent = new Gameplay.Bosses.Midgets.DevastateAbility();

    /// <summary>
    /// Tag toggle for DirectedAttack1Ability. The six numbered directed-attack tags each have their
    /// own index, so any number of them can be set at once.
    /// </summary>
    public bool isDirectedAttack1Ability {
        get { return HasComponent(BossComponentsLookup.DirectedAttack1Ability); }
        set {
            if (value != isDirectedAttack1Ability) {
                var index = BossComponentsLookup.DirectedAttack1Ability;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.directedAttack1AbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DirectedAttack1Ability instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.DirectedAttack1Ability directedAttack1AbilityComponent = new Gameplay.Bosses.Common.DirectedAttack1Ability();

    /// <summary>
    /// Tag toggle for DirectedAttack2Ability. Setting it does not clear DirectedAttack1Ability or
    /// any other numbered tag.
    /// </summary>
    public bool isDirectedAttack2Ability {
        get { return HasComponent(BossComponentsLookup.DirectedAttack2Ability); }
        set {
            if (value != isDirectedAttack2Ability) {
                var index = BossComponentsLookup.DirectedAttack2Ability;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.directedAttack2AbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DirectedAttack2Ability instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.DirectedAttack2Ability directedAttack2AbilityComponent = new Gameplay.Bosses.Common.DirectedAttack2Ability();

    /// <summary>
    /// Tag toggle for DirectedAttack3Ability. It has no tie to an entry in DirectedAttackArrays by
    /// position.
    /// </summary>
    public bool isDirectedAttack3Ability {
        get { return HasComponent(BossComponentsLookup.DirectedAttack3Ability); }
        set {
            if (value != isDirectedAttack3Ability) {
                var index = BossComponentsLookup.DirectedAttack3Ability;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.directedAttack3AbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DirectedAttack3Ability instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.DirectedAttack3Ability directedAttack3AbilityComponent = new Gameplay.Bosses.Common.DirectedAttack3Ability();

    /// <summary>
    /// Tag toggle for DirectedAttack4Ability, behaving like the other numbered tags.
    /// </summary>
    public bool isDirectedAttack4Ability {
        get { return HasComponent(BossComponentsLookup.DirectedAttack4Ability); }
        set {
            if (value != isDirectedAttack4Ability) {
                var index = BossComponentsLookup.DirectedAttack4Ability;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.directedAttack4AbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DirectedAttack4Ability instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.DirectedAttack4Ability directedAttack4AbilityComponent = new Gameplay.Bosses.Common.DirectedAttack4Ability();

    /// <summary>
    /// Tag toggle for DirectedAttack5Ability. A repeated assignment of the same value is a no-op.
    /// </summary>
    public bool isDirectedAttack5Ability {
        get { return HasComponent(BossComponentsLookup.DirectedAttack5Ability); }
        set {
            if (value != isDirectedAttack5Ability) {
                var index = BossComponentsLookup.DirectedAttack5Ability;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.directedAttack5AbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DirectedAttack5Ability instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.DirectedAttack5Ability directedAttack5AbilityComponent = new Gameplay.Bosses.Common.DirectedAttack5Ability();

    /// <summary>
    /// Tag toggle for DirectedAttack6Ability, the last of the six numbered tags.
    /// </summary>
    public bool isDirectedAttack6Ability {
        get { return HasComponent(BossComponentsLookup.DirectedAttack6Ability); }
        set {
            if (value != isDirectedAttack6Ability) {
                var index = BossComponentsLookup.DirectedAttack6Ability;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.directedAttack6AbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DirectedAttack6Ability instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.DirectedAttack6Ability directedAttack6AbilityComponent = new Gameplay.Bosses.Common.DirectedAttack6Ability();

    /// <summary>
    /// Returns the DirectedAttackArrays component wrapper.
    /// </summary>
    public Gameplay.Bosses.DirectedAttackArrays directedAttackArrays {
        get { return (Gameplay.Bosses.DirectedAttackArrays)GetComponent(BossComponentsLookup.DirectedAttackArrays); }
    }

    /// <summary>
    /// Returns the stored list of DirectedAttackArray entries itself, not a copy.
    /// </summary>
    public System.Collections.Generic.List<Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray> DirectedAttackArrays { get { return directedAttackArrays.Value; } }

    public bool hasDirectedAttackArrays {
        get { return HasComponent(BossComponentsLookup.DirectedAttackArrays); }
    }

    /// <summary>
    /// Attaches the list by reference. Fails if present, and accepts an empty list.
    /// </summary>
    public BossEntity AddDirectedAttackArrays(System.Collections.Generic.List<Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray> newValue) {
        var index = BossComponentsLookup.DirectedAttackArrays;
        var component = (Gameplay.Bosses.DirectedAttackArrays)CreateComponent(index, typeof(Gameplay.Bosses.DirectedAttackArrays));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the list object and raises the matching notification.
    /// </summary>
    public BossEntity ReplaceDirectedAttackArrays(System.Collections.Generic.List<Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray> newValue) {
        var index = BossComponentsLookup.DirectedAttackArrays;
        var component = (Gameplay.Bosses.DirectedAttackArrays)CreateComponent(index, typeof(Gameplay.Bosses.DirectedAttackArrays));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the list. The arrays in it are not changed.
    /// </summary>
    public BossEntity RemoveDirectedAttackArrays() {
        RemoveComponent(BossComponentsLookup.DirectedAttackArrays);
        return this;
    }

    /// <summary>
    /// Tag toggle for DisappearAbility. Setting it has no effect on AppearRequest.
    /// </summary>
    public bool isDisappearAbility {
        get { return HasComponent(BossComponentsLookup.DisappearAbility); }
        set {
            if (value != isDisappearAbility) {
                var index = BossComponentsLookup.DisappearAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.disappearAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DisappearAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Magician.DisappearAbility disappearAbilityComponent = new Gameplay.Bosses.Magician.DisappearAbility();

    /// <summary>
    /// Tag toggle for DropBombsAbility, using the same guarded path as the other tags.
    /// </summary>
    public bool isDropBombsAbility {
        get { return HasComponent(BossComponentsLookup.DropBombsAbility); }
        set {
            if (value != isDropBombsAbility) {
                var index = BossComponentsLookup.DropBombsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.dropBombsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback DropBombsAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Challenge.PaperDragon.DropBombsAbility dropBombsAbilityComponent = new Gameplay.Bosses.Challenge.PaperDragon.DropBombsAbility();

    /// <summary>
    /// Returns the Effects component wrapper.
    /// </summary>
    public Gameplay.Combat.Attacks.Effects effects {
        get { return (Gameplay.Combat.Attacks.Effects)GetComponent(BossComponentsLookup.Effects); }
    }

    /// <summary>
    /// Returns the stored list of EffectDescription entries. It is separate from GuaranteedEffects,
    /// though the element type is the same.
    /// </summary>
    public System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> Effects { get { return effects.Value; } }

    public bool hasEffects {
        get { return HasComponent(BossComponentsLookup.Effects); }
    }

    /// <summary>
    /// Stores the caller's list by reference. Fails if Effects is already attached.
    /// </summary>
    public BossEntity AddEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = BossComponentsLookup.Effects;
        var component = (Gameplay.Combat.Attacks.Effects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Effects));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the effect list. Editing the old list afterwards no longer affects this
    /// entity.
    /// </summary>
    public BossEntity ReplaceEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = BossComponentsLookup.Effects;
        var component = (Gameplay.Combat.Attacks.Effects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Effects));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when Effects is absent. GuaranteedEffects stays attached.
    /// </summary>
    public BossEntity RemoveEffects() {
        RemoveComponent(BossComponentsLookup.Effects);
        return this;
    }

    /// <summary>
    /// Tag toggle for ElementResistanceArtifact. It does not read or set ActiveElement.
    /// </summary>
    public bool isElementResistanceArtifact {
        get { return HasComponent(BossComponentsLookup.ElementResistanceArtifact); }
        set {
            if (value != isElementResistanceArtifact) {
                var index = BossComponentsLookup.ElementResistanceArtifact;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.elementResistanceArtifactComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ElementResistanceArtifact instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ElementResistanceArtifact elementResistanceArtifactComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ElementResistanceArtifact();

    /// <summary>
    /// Returns the EmitParamsComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.EmitParamsComponent emitParams {
        get { return (Gameplay.Bosses.Common.EmitParamsComponent)GetComponent(BossComponentsLookup.EmitParams); }
    }

    /// <summary>
    /// Unwraps the stored EmitParams.
    /// </summary>
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.EmitParams EmitParams { get { return emitParams.Value; } }

    public bool hasEmitParams {
        get { return HasComponent(BossComponentsLookup.EmitParams); }
    }

    /// <summary>
    /// Attaches emit parameters. Fails if present.
    /// </summary>
    public BossEntity AddEmitParams(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.EmitParams newValue) {
        var index = BossComponentsLookup.EmitParams;
        var component = (Gameplay.Bosses.Common.EmitParamsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.EmitParamsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the parameters.
    /// </summary>
    public BossEntity ReplaceEmitParams(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.EmitParams newValue) {
        var index = BossComponentsLookup.EmitParams;
        var component = (Gameplay.Bosses.Common.EmitParamsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.EmitParamsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no parameters are attached. The start and end emit tags are left untouched.
    /// </summary>
    public BossEntity RemoveEmitParams() {
        RemoveComponent(BossComponentsLookup.EmitParams);
        return this;
    }

    /// <summary>
    /// Tag toggle for EndCast. It does not clear isStartCast; both tags can be present together.
    /// </summary>
    public bool isEndCast {
        get { return HasComponent(BossComponentsLookup.EndCast); }
        set {
            if (value != isEndCast) {
                var index = BossComponentsLookup.EndCast;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.endCastComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback EndCast instance.
    /// </summary>
    static readonly Gameplay.Bosses.Magician.EndCast endCastComponent = new Gameplay.Bosses.Magician.EndCast();

    /// <summary>
    /// Tag toggle for EndCrowStormRequest. It stays set until something assigns false.
    /// </summary>
    public bool isEndCrowStormRequest {
        get { return HasComponent(BossComponentsLookup.EndCrowStormRequest); }
        set {
            if (value != isEndCrowStormRequest) {
                var index = BossComponentsLookup.EndCrowStormRequest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.endCrowStormRequestComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback EndCrowStormRequest instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.EndCrowStormRequest endCrowStormRequestComponent = new CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.EndCrowStormRequest();

    /// <summary>
    /// Tag toggle for EndEmitEffectsAbility. It is not linked to StartEmitEffectsAbility or to the
    /// ally variants.
    /// </summary>
    public bool isEndEmitEffectsAbility {
        get { return HasComponent(BossComponentsLookup.EndEmitEffectsAbility); }
        set {
            if (value != isEndEmitEffectsAbility) {
                var index = BossComponentsLookup.EndEmitEffectsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.endEmitEffectsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback EndEmitEffectsAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.EndEmitEffectsAbility endEmitEffectsAbilityComponent = new Gameplay.Bosses.Common.EndEmitEffectsAbility();

    /// <summary>
    /// Tag toggle for EnhancedPikeAttackAbility. It is independent of isPikeAttackAbility, so both
    /// may be set.
    /// </summary>
    public bool isEnhancedPikeAttackAbility {
        get { return HasComponent(BossComponentsLookup.EnhancedPikeAttackAbility); }
        set {
            if (value != isEnhancedPikeAttackAbility) {
                var index = BossComponentsLookup.EnhancedPikeAttackAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.enhancedPikeAttackAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback EnhancedPikeAttackAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.EnhancedPikeAttackAbility enhancedPikeAttackAbilityComponent = new Gameplay.Bosses.Midgets.EnhancedPikeAttackAbility();

    /// <summary>
    /// Returns the FirstHeroArtifactComponent wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent firstHeroArtifact {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent)GetComponent(BossComponentsLookup.FirstHeroArtifact); }
    }

    /// <summary>
    /// Unwraps the FirstHeroArtifactId value, a different type and slot from the int ArtifactId.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactId FirstHeroArtifact { get { return firstHeroArtifact.Value; } }

    public bool hasFirstHeroArtifact {
        get { return HasComponent(BossComponentsLookup.FirstHeroArtifact); }
    }

    /// <summary>
    /// Attaches the artifact id. Fails if present.
    /// </summary>
    public BossEntity AddFirstHeroArtifact(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactId newValue) {
        var index = BossComponentsLookup.FirstHeroArtifact;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the artifact id.
    /// </summary>
    public BossEntity ReplaceFirstHeroArtifact(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactId newValue) {
        var index = BossComponentsLookup.FirstHeroArtifact;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no artifact is attached.
    /// </summary>
    public BossEntity RemoveFirstHeroArtifact() {
        RemoveComponent(BossComponentsLookup.FirstHeroArtifact);
        return this;
    }

    /// <summary>
    /// Returns the FistHeroParryHintRequest component. The name is spelled this way throughout,
    /// including in the lookup index.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest fistHeroParryHintRequest {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest)GetComponent(BossComponentsLookup.FistHeroParryHintRequest); }
    }

    /// <summary>
    /// Unwraps the stored ParryHintData.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ParryHintData FistHeroParryHintRequest { get { return fistHeroParryHintRequest.Value; } }

    public bool hasFistHeroParryHintRequest {
        get { return HasComponent(BossComponentsLookup.FistHeroParryHintRequest); }
    }

    /// <summary>
    /// Attaches the hint request. Fails if one is already pending in the slot.
    /// </summary>
    public BossEntity AddFistHeroParryHintRequest(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ParryHintData newValue) {
        var index = BossComponentsLookup.FistHeroParryHintRequest;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites the request, so a newer hint replaces an older one instead of queueing
    /// behind it.
    /// </summary>
    public BossEntity ReplaceFistHeroParryHintRequest(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ParryHintData newValue) {
        var index = BossComponentsLookup.FistHeroParryHintRequest;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Clears the request. Fails if none is attached.
    /// </summary>
    public BossEntity RemoveFistHeroParryHintRequest() {
        RemoveComponent(BossComponentsLookup.FistHeroParryHintRequest);
        return this;
    }

    /// <summary>
    /// Returns the FrameDelayComponent object.
    /// </summary>
    public Common.Timers.Delays.FrameDelayComponent frameDelay {
        get { return (Common.Timers.Delays.FrameDelayComponent)GetComponent(BossComponentsLookup.FrameDelay); }
    }

    /// <summary>
    /// Frame delay as an int. Zero and negative values are stored as given.
    /// </summary>
    public int FrameDelay { get { return frameDelay.Value; } }

    public bool hasFrameDelay {
        get { return HasComponent(BossComponentsLookup.FrameDelay); }
    }

    /// <summary>
    /// Attaches the frame delay. Fails if present.
    /// </summary>
    public BossEntity AddFrameDelay(int newValue) {
        var index = BossComponentsLookup.FrameDelay;
        var component = (Common.Timers.Delays.FrameDelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.FrameDelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the int and raises the matching notification.
    /// </summary>
    public BossEntity ReplaceFrameDelay(int newValue) {
        var index = BossComponentsLookup.FrameDelay;
        var component = (Common.Timers.Delays.FrameDelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.FrameDelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no frame delay is attached.
    /// </summary>
    public BossEntity RemoveFrameDelay() {
        RemoveComponent(BossComponentsLookup.FrameDelay);
        return this;
    }

    /// <summary>
    /// Returns the GameObj component wrapper.
    /// </summary>
    public Gameplay.Components.GameObj gameObj {
        get { return (Gameplay.Components.GameObj)GetComponent(BossComponentsLookup.GameObj); }
    }

    /// <summary>
    /// Unwraps the stored GameObject. If Unity destroys that object, the reference stays here, but
    /// Unity's overloaded equality makes it compare equal to null.
    /// </summary>
    public UnityEngine.GameObject GameObj { get { return gameObj.Value; } }

    public bool hasGameObj {
        get { return HasComponent(BossComponentsLookup.GameObj); }
    }

    /// <summary>
    /// Attaches the GameObject reference. Fails if one is already linked.
    /// </summary>
    public BossEntity AddGameObj(UnityEngine.GameObject newValue) {
        var index = BossComponentsLookup.GameObj;
        var component = (Gameplay.Components.GameObj)CreateComponent(index, typeof(Gameplay.Components.GameObj));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Points the entity at a different GameObject, or adds the link when it is missing.
    /// </summary>
    public BossEntity ReplaceGameObj(UnityEngine.GameObject newValue) {
        var index = BossComponentsLookup.GameObj;
        var component = (Gameplay.Components.GameObj)CreateComponent(index, typeof(Gameplay.Components.GameObj));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Drops the link only; the GameObject is not destroyed here.
    /// </summary>
    public BossEntity RemoveGameObj() {
        RemoveComponent(BossComponentsLookup.GameObj);
        return this;
    }

    /// <summary>
    /// Tag toggle for GhostShipAbility. It is separate from the GhostShip and GhostShipDestroyed
    /// tags.
    /// </summary>
    public bool isGhostShipAbility {
        get { return HasComponent(BossComponentsLookup.GhostShipAbility); }
        set {
            if (value != isGhostShipAbility) {
                var index = BossComponentsLookup.GhostShipAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.ghostShipAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback GhostShipAbility instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShipAbility ghostShipAbilityComponent = new CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShipAbility();

    /// <summary>
    /// Tag toggle for GhostShip. Setting isGhostShipDestroyed does not clear it.
    /// </summary>
    public bool isGhostShip {
        get { return HasComponent(BossComponentsLookup.GhostShip); }
        set {
            if (value != isGhostShip) {
                var index = BossComponentsLookup.GhostShip;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.ghostShipComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback GhostShip instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShip ghostShipComponent = new CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShip();

    /// <summary>
    /// Tag toggle for GhostShipDestroyed. It is only recorded here; no removal of GhostShip
    /// follows.
    /// </summary>
    public bool isGhostShipDestroyed {
        get { return HasComponent(BossComponentsLookup.GhostShipDestroyed); }
        set {
            if (value != isGhostShipDestroyed) {
                var index = BossComponentsLookup.GhostShipDestroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.ghostShipDestroyedComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback GhostShipDestroyed instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShipDestroyed ghostShipDestroyedComponent = new CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShipDestroyed();

    /// <summary>
    /// Returns the GuaranteedEffects component wrapper.
    /// </summary>
    public Gameplay.Combat.Attacks.GuaranteedEffects guaranteedEffects {
        get { return (Gameplay.Combat.Attacks.GuaranteedEffects)GetComponent(BossComponentsLookup.GuaranteedEffects); }
    }

    /// <summary>
    /// Returns the stored list of EffectDescription entries. It is not merged with Effects here.
    /// </summary>
    public System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> GuaranteedEffects { get { return guaranteedEffects.Value; } }

    public bool hasGuaranteedEffects {
        get { return HasComponent(BossComponentsLookup.GuaranteedEffects); }
    }

    /// <summary>
    /// Stores the caller's list by reference. Fails if present.
    /// </summary>
    public BossEntity AddGuaranteedEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = BossComponentsLookup.GuaranteedEffects;
        var component = (Gameplay.Combat.Attacks.GuaranteedEffects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.GuaranteedEffects));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the guaranteed list.
    /// </summary>
    public BossEntity ReplaceGuaranteedEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = BossComponentsLookup.GuaranteedEffects;
        var component = (Gameplay.Combat.Attacks.GuaranteedEffects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.GuaranteedEffects));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if the list component is absent.
    /// </summary>
    public BossEntity RemoveGuaranteedEffects() {
        RemoveComponent(BossComponentsLookup.GuaranteedEffects);
        return this;
    }

    /// <summary>
    /// Tag toggle for HangedObjectsAbility, using the same guarded add and remove as the other
    /// tags.
    /// </summary>
    public bool isHangedObjectsAbility {
        get { return HasComponent(BossComponentsLookup.HangedObjectsAbility); }
        set {
            if (value != isHangedObjectsAbility) {
                var index = BossComponentsLookup.HangedObjectsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.hangedObjectsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback HangedObjectsAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Challenge.PaperDragon.HangedObjectsAbility hangedObjectsAbilityComponent = new Gameplay.Bosses.Challenge.PaperDragon.HangedObjectsAbility();

    /// <summary>
    /// Returns the HeroFightPosition component object.
    /// </summary>
    public CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition heroFightPosition {
        get { return (CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition)GetComponent(BossComponentsLookup.HeroFightPosition); }
    }

    /// <summary>
    /// Returns the stored Vector3. Since Vector3 is a struct, the caller gets a copy, and editing
    /// its x does not change the stored position; use ReplaceHeroFightPosition.
    /// </summary>
    public UnityEngine.Vector3 HeroFightPosition { get { return heroFightPosition.Value; } }

    public bool hasHeroFightPosition {
        get { return HasComponent(BossComponentsLookup.HeroFightPosition); }
    }

    /// <summary>
    /// Attaches the position. Fails if present.
    /// </summary>
    public BossEntity AddHeroFightPosition(UnityEngine.Vector3 newValue) {
        var index = BossComponentsLookup.HeroFightPosition;
        var component = (CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Stores a new position copy, or adds it when missing.
    /// </summary>
    public BossEntity ReplaceHeroFightPosition(UnityEngine.Vector3 newValue) {
        var index = BossComponentsLookup.HeroFightPosition;
        var component = (CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no position is attached.
    /// </summary>
    public BossEntity RemoveHeroFightPosition() {
        RemoveComponent(BossComponentsLookup.HeroFightPosition);
        return this;
    }

    /// <summary>
    /// Returns the Index component. Local variables named index inside the Add and Replace methods
    /// hide this property.
    /// </summary>
    public Gameplay.Bosses.Common.Index index {
        get { return (Gameplay.Bosses.Common.Index)GetComponent(BossComponentsLookup.Index); }
    }

    /// <summary>
    /// Index as an int, separate from CastIndex.
    /// </summary>
    public int Index { get { return index.Value; } }

    public bool hasIndex {
        get { return HasComponent(BossComponentsLookup.Index); }
    }

    /// <summary>
    /// Attaches the int index. Fails if the Index component already exists.
    /// </summary>
    public BossEntity AddIndex(int newValue) {
        // This local hides the index property just above, so BossComponentsLookup.Index, an int,
        // is what reaches CreateComponent and AddComponent.
        var index = BossComponentsLookup.Index;
        var component = (Gameplay.Bosses.Common.Index)CreateComponent(index, typeof(Gameplay.Bosses.Common.Index));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the Index value. The same local hiding applies.
    /// </summary>
    public BossEntity ReplaceIndex(int newValue) {
        var index = BossComponentsLookup.Index;
        var component = (Gameplay.Bosses.Common.Index)CreateComponent(index, typeof(Gameplay.Bosses.Common.Index));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no Index is attached.
    /// </summary>
    public BossEntity RemoveIndex() {
        RemoveComponent(BossComponentsLookup.Index);
        return this;
    }

    /// <summary>
    /// Returns the InvisibleShape component wrapper.
    /// </summary>
    public Gameplay.Bosses.Magician.InvisibleShape invisibleShape {
        get { return (Gameplay.Bosses.Magician.InvisibleShape)GetComponent(BossComponentsLookup.InvisibleShape); }
    }

    /// <summary>
    /// Unwraps the stored MagicianInvisibleShape reference.
    /// </summary>
    public Gameplay.Bosses.Magician.Behaviours.MagicianInvisibleShape InvisibleShape { get { return invisibleShape.Value; } }

    public bool hasInvisibleShape {
        get { return HasComponent(BossComponentsLookup.InvisibleShape); }
    }

    /// <summary>
    /// Attaches the shape reference. Fails if present.
    /// </summary>
    public BossEntity AddInvisibleShape(Gameplay.Bosses.Magician.Behaviours.MagicianInvisibleShape newValue) {
        var index = BossComponentsLookup.InvisibleShape;
        var component = (Gameplay.Bosses.Magician.InvisibleShape)CreateComponent(index, typeof(Gameplay.Bosses.Magician.InvisibleShape));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the shape. InvisibleShapeRoute is not updated alongside it.
    /// </summary>
    public BossEntity ReplaceInvisibleShape(Gameplay.Bosses.Magician.Behaviours.MagicianInvisibleShape newValue) {
        var index = BossComponentsLookup.InvisibleShape;
        var component = (Gameplay.Bosses.Magician.InvisibleShape)CreateComponent(index, typeof(Gameplay.Bosses.Magician.InvisibleShape));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no shape is attached.
    /// </summary>
    public BossEntity RemoveInvisibleShape() {
        RemoveComponent(BossComponentsLookup.InvisibleShape);
        return this;
    }

    /// <summary>
    /// Returns the InvisibleShapeRoute component wrapper.
    /// </summary>
    public Gameplay.Bosses.Magician.InvisibleShapeRoute invisibleShapeRoute {
        get { return (Gameplay.Bosses.Magician.InvisibleShapeRoute)GetComponent(BossComponentsLookup.InvisibleShapeRoute); }
    }

    /// <summary>
    /// Unwraps the stored MovingOnRoute reference.
    /// </summary>
    public CodeBase.Gameplay.Common.Behaviours.MovingOnRoute InvisibleShapeRoute { get { return invisibleShapeRoute.Value; } }

    public bool hasInvisibleShapeRoute {
        get { return HasComponent(BossComponentsLookup.InvisibleShapeRoute); }
    }

    /// <summary>
    /// Attaches the route. Fails if one exists.
    /// </summary>
    public BossEntity AddInvisibleShapeRoute(CodeBase.Gameplay.Common.Behaviours.MovingOnRoute newValue) {
        var index = BossComponentsLookup.InvisibleShapeRoute;
        var component = (Gameplay.Bosses.Magician.InvisibleShapeRoute)CreateComponent(index, typeof(Gameplay.Bosses.Magician.InvisibleShapeRoute));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the route.
    /// </summary>
    public BossEntity ReplaceInvisibleShapeRoute(CodeBase.Gameplay.Common.Behaviours.MovingOnRoute newValue) {
        var index = BossComponentsLookup.InvisibleShapeRoute;
        var component = (Gameplay.Bosses.Magician.InvisibleShapeRoute)CreateComponent(index, typeof(Gameplay.Bosses.Magician.InvisibleShapeRoute));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no route is attached. InvisibleShape remains.
    /// </summary>
    public BossEntity RemoveInvisibleShapeRoute() {
        RemoveComponent(BossComponentsLookup.InvisibleShapeRoute);
        return this;
    }

    /// <summary>
    /// Returns the KilledVessels component object.
    /// </summary>
    public Gameplay.Bosses.Midgets.KilledVessels killedVessels {
        get { return (Gameplay.Bosses.Midgets.KilledVessels)GetComponent(BossComponentsLookup.KilledVessels); }
    }

    /// <summary>
    /// Count as an int, with no upper or lower bound enforced here.
    /// </summary>
    public int KilledVessels { get { return killedVessels.Value; } }

    public bool hasKilledVessels {
        get { return HasComponent(BossComponentsLookup.KilledVessels); }
    }

    /// <summary>
    /// Attaches the starting count, for example AddKilledVessels(0). Fails if one exists.
    /// </summary>
    public BossEntity AddKilledVessels(int newValue) {
        var index = BossComponentsLookup.KilledVessels;
        var component = (Gameplay.Bosses.Midgets.KilledVessels)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.KilledVessels));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// For example, passing KilledVessels + 1 on a count of 4 stores 5. The method itself only
    /// stores the number.
    /// </summary>
    public BossEntity ReplaceKilledVessels(int newValue) {
        var index = BossComponentsLookup.KilledVessels;
        var component = (Gameplay.Bosses.Midgets.KilledVessels)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.KilledVessels));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if the counter is absent.
    /// </summary>
    public BossEntity RemoveKilledVessels() {
        RemoveComponent(BossComponentsLookup.KilledVessels);
        return this;
    }

    /// <summary>
    /// Tag toggle for LeechPrinceBeamedAttacksAbility. It is not tied to ChanneledBeamAbility.
    /// </summary>
    public bool isLeechPrinceBeamedAttacksAbility {
        get { return HasComponent(BossComponentsLookup.LeechPrinceBeamedAttacksAbility); }
        set {
            if (value != isLeechPrinceBeamedAttacksAbility) {
                var index = BossComponentsLookup.LeechPrinceBeamedAttacksAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.leechPrinceBeamedAttacksAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback LeechPrinceBeamedAttacksAbility instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.LeechPrinceBeamedAttacksAbility leechPrinceBeamedAttacksAbilityComponent = new CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.LeechPrinceBeamedAttacksAbility();

    /// <summary>
    /// Returns the LifeTime component object.
    /// </summary>
    public Gameplay.Bosses.Common.LifeTime lifeTime {
        get { return (Gameplay.Bosses.Common.LifeTime)GetComponent(BossComponentsLookup.LifeTime); }
    }

    /// <summary>
    /// Lifetime as a float, stored without checks.
    /// </summary>
    public float LifeTime { get { return lifeTime.Value; } }

    public bool hasLifeTime {
        get { return HasComponent(BossComponentsLookup.LifeTime); }
    }

    /// <summary>
    /// Attaches lifetime. Fails if present.
    /// </summary>
    public BossEntity AddLifeTime(float newValue) {
        var index = BossComponentsLookup.LifeTime;
        var component = (Gameplay.Bosses.Common.LifeTime)CreateComponent(index, typeof(Gameplay.Bosses.Common.LifeTime));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites lifetime. DestroyTimer is not changed.
    /// </summary>
    public BossEntity ReplaceLifeTime(float newValue) {
        var index = BossComponentsLookup.LifeTime;
        var component = (Gameplay.Bosses.Common.LifeTime)CreateComponent(index, typeof(Gameplay.Bosses.Common.LifeTime));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no lifetime is attached.
    /// </summary>
    public BossEntity RemoveLifeTime() {
        RemoveComponent(BossComponentsLookup.LifeTime);
        return this;
    }

    /// <summary>
    /// Returns the LightningProcMax component object.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax lightningProcMax {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax)GetComponent(BossComponentsLookup.LightningProcMax); }
    }

    /// <summary>
    /// Upper bound as a float. Nothing here keeps it at or above LightningProcMin, so a caller can
    /// store min 5 with max 3.
    /// </summary>
    public float LightningProcMax { get { return lightningProcMax.Value; } }

    public bool hasLightningProcMax {
        get { return HasComponent(BossComponentsLookup.LightningProcMax); }
    }

    /// <summary>
    /// Attaches the maximum. Fails if present.
    /// </summary>
    public BossEntity AddLightningProcMax(float newValue) {
        var index = BossComponentsLookup.LightningProcMax;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the maximum without rechecking it against the minimum.
    /// </summary>
    public BossEntity ReplaceLightningProcMax(float newValue) {
        var index = BossComponentsLookup.LightningProcMax;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the maximum is absent.
    /// </summary>
    public BossEntity RemoveLightningProcMax() {
        RemoveComponent(BossComponentsLookup.LightningProcMax);
        return this;
    }

    /// <summary>
    /// Returns the LightningProcMin component object.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin lightningProcMin {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin)GetComponent(BossComponentsLookup.LightningProcMin); }
    }

    /// <summary>
    /// Lower bound as a float, kept in its own slot apart from LightningProcMax.
    /// </summary>
    public float LightningProcMin { get { return lightningProcMin.Value; } }

    public bool hasLightningProcMin {
        get { return HasComponent(BossComponentsLookup.LightningProcMin); }
    }

    /// <summary>
    /// Attaches the minimum. Fails if present.
    /// </summary>
    public BossEntity AddLightningProcMin(float newValue) {
        var index = BossComponentsLookup.LightningProcMin;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the minimum.
    /// </summary>
    public BossEntity ReplaceLightningProcMin(float newValue) {
        var index = BossComponentsLookup.LightningProcMin;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the minimum is absent.
    /// </summary>
    public BossEntity RemoveLightningProcMin() {
        RemoveComponent(BossComponentsLookup.LightningProcMin);
        return this;
    }

    /// <summary>
    /// Returns the LightningSpawnersComponent wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent lightningSpawners {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent)GetComponent(BossComponentsLookup.LightningSpawners); }
    }

    /// <summary>
    /// Unwraps the stored RandomPicker over Spawner. No pick is made when reading it.
    /// </summary>
    public Common.Random.RandomPicker<Assets.CodeBase.View.Components.Spawner> LightningSpawners { get { return lightningSpawners.Value; } }

    public bool hasLightningSpawners {
        get { return HasComponent(BossComponentsLookup.LightningSpawners); }
    }

    /// <summary>
    /// Attaches the picker reference. Fails if present.
    /// </summary>
    public BossEntity AddLightningSpawners(Common.Random.RandomPicker<Assets.CodeBase.View.Components.Spawner> newValue) {
        var index = BossComponentsLookup.LightningSpawners;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the picker object.
    /// </summary>
    public BossEntity ReplaceLightningSpawners(Common.Random.RandomPicker<Assets.CodeBase.View.Components.Spawner> newValue) {
        var index = BossComponentsLookup.LightningSpawners;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no picker is attached.
    /// </summary>
    public BossEntity RemoveLightningSpawners() {
        RemoveComponent(BossComponentsLookup.LightningSpawners);
        return this;
    }

    /// <summary>
    /// Returns the MaxCancelledAttacks component object.
    /// </summary>
    public Gameplay.Bosses.Midgets.MaxCancelledAttacks maxCancelledAttacks {
        get { return (Gameplay.Bosses.Midgets.MaxCancelledAttacks)GetComponent(BossComponentsLookup.MaxCancelledAttacks); }
    }

    /// <summary>
    /// Limit as an int. CancelledAttacks is not compared against it in this class.
    /// </summary>
    public int MaxCancelledAttacks { get { return maxCancelledAttacks.Value; } }

    public bool hasMaxCancelledAttacks {
        get { return HasComponent(BossComponentsLookup.MaxCancelledAttacks); }
    }

    /// <summary>
    /// Attaches the limit. Fails if present.
    /// </summary>
    public BossEntity AddMaxCancelledAttacks(int newValue) {
        var index = BossComponentsLookup.MaxCancelledAttacks;
        var component = (Gameplay.Bosses.Midgets.MaxCancelledAttacks)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.MaxCancelledAttacks));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or changes the limit. Lowering it below the current CancelledAttacks is not prevented.
    /// </summary>
    public BossEntity ReplaceMaxCancelledAttacks(int newValue) {
        var index = BossComponentsLookup.MaxCancelledAttacks;
        var component = (Gameplay.Bosses.Midgets.MaxCancelledAttacks)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.MaxCancelledAttacks));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no limit is attached.
    /// </summary>
    public BossEntity RemoveMaxCancelledAttacks() {
        RemoveComponent(BossComponentsLookup.MaxCancelledAttacks);
        return this;
    }

    /// <summary>
    /// Returns the MidgetBossSetupComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Midgets.MidgetBossSetupComponent midgetBossSetup {
        get { return (Gameplay.Bosses.Midgets.MidgetBossSetupComponent)GetComponent(BossComponentsLookup.MidgetBossSetup); }
    }

    /// <summary>
    /// Unwraps the stored MidgetBossSetup reference.
    /// </summary>
    public Gameplay.Bosses.Midgets.Behaviours.MidgetBossSetup MidgetBossSetup { get { return midgetBossSetup.Value; } }

    public bool hasMidgetBossSetup {
        get { return HasComponent(BossComponentsLookup.MidgetBossSetup); }
    }

    /// <summary>
    /// Attaches the setup. Fails if present.
    /// </summary>
    public BossEntity AddMidgetBossSetup(Gameplay.Bosses.Midgets.Behaviours.MidgetBossSetup newValue) {
        var index = BossComponentsLookup.MidgetBossSetup;
        var component = (Gameplay.Bosses.Midgets.MidgetBossSetupComponent)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.MidgetBossSetupComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the setup reference.
    /// </summary>
    public BossEntity ReplaceMidgetBossSetup(Gameplay.Bosses.Midgets.Behaviours.MidgetBossSetup newValue) {
        var index = BossComponentsLookup.MidgetBossSetup;
        var component = (Gameplay.Bosses.Midgets.MidgetBossSetupComponent)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.MidgetBossSetupComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no setup is attached.
    /// </summary>
    public BossEntity RemoveMidgetBossSetup() {
        RemoveComponent(BossComponentsLookup.MidgetBossSetup);
        return this;
    }

    /// <summary>
    /// Tag toggle for MinionSummonAbility. It does not set SummonTypeIds or SummonPoint.
    /// </summary>
    public bool isMinionSummonAbility {
        get { return HasComponent(BossComponentsLookup.MinionSummonAbility); }
        set {
            if (value != isMinionSummonAbility) {
                var index = BossComponentsLookup.MinionSummonAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.minionSummonAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback MinionSummonAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.MinionSummonAbility minionSummonAbilityComponent = new Gameplay.Bosses.Midgets.MinionSummonAbility();

    /// <summary>
    /// Returns the MirrorInstantEffectCounters component wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters mirrorInstantEffectCounters {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters)GetComponent(BossComponentsLookup.MirrorInstantEffectCounters); }
    }

    /// <summary>
    /// Returns the stored list of EffectTypeId entries itself. It has the same element type as
    /// MirrorStatusCounters, but a separate slot.
    /// </summary>
    public System.Collections.Generic.List<Assets.CodeBase.StaticData.EntityIds.EffectTypeId> MirrorInstantEffectCounters { get { return mirrorInstantEffectCounters.Value; } }

    public bool hasMirrorInstantEffectCounters {
        get { return HasComponent(BossComponentsLookup.MirrorInstantEffectCounters); }
    }

    /// <summary>
    /// Stores the caller's list by reference. Fails if present.
    /// </summary>
    public BossEntity AddMirrorInstantEffectCounters(System.Collections.Generic.List<Assets.CodeBase.StaticData.EntityIds.EffectTypeId> newValue) {
        var index = BossComponentsLookup.MirrorInstantEffectCounters;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the list. Edits made to the old list later have no effect here.
    /// </summary>
    public BossEntity ReplaceMirrorInstantEffectCounters(System.Collections.Generic.List<Assets.CodeBase.StaticData.EntityIds.EffectTypeId> newValue) {
        var index = BossComponentsLookup.MirrorInstantEffectCounters;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if the list component is missing.
    /// </summary>
    public BossEntity RemoveMirrorInstantEffectCounters() {
        RemoveComponent(BossComponentsLookup.MirrorInstantEffectCounters);
        return this;
    }

    /// <summary>
    /// Returns the MirrorStatusCounters component wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters mirrorStatusCounters {
        get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters)GetComponent(BossComponentsLookup.MirrorStatusCounters); }
    }

    /// <summary>
    /// Returns the stored EffectTypeId list, not a copy.
    /// </summary>
    public System.Collections.Generic.List<Assets.CodeBase.StaticData.EntityIds.EffectTypeId> MirrorStatusCounters { get { return mirrorStatusCounters.Value; } }

    public bool hasMirrorStatusCounters {
        get { return HasComponent(BossComponentsLookup.MirrorStatusCounters); }
    }

    /// <summary>
    /// Attaches the list by reference. Fails if one is attached; an empty list is accepted.
    /// </summary>
    public BossEntity AddMirrorStatusCounters(System.Collections.Generic.List<Assets.CodeBase.StaticData.EntityIds.EffectTypeId> newValue) {
        var index = BossComponentsLookup.MirrorStatusCounters;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the list and raises the matching notification.
    /// </summary>
    public BossEntity ReplaceMirrorStatusCounters(System.Collections.Generic.List<Assets.CodeBase.StaticData.EntityIds.EffectTypeId> newValue) {
        var index = BossComponentsLookup.MirrorStatusCounters;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the component is absent.
    /// </summary>
    public BossEntity RemoveMirrorStatusCounters() {
        RemoveComponent(BossComponentsLookup.MirrorStatusCounters);
        return this;
    }

    /// <summary>
    /// Tag toggle for NextAbilityNodeRequest. Repeating true while it is set adds nothing, so two
    /// requests in a row collapse into one tag.
    /// </summary>
    public bool isNextAbilityNodeRequest {
        get { return HasComponent(BossComponentsLookup.NextAbilityNodeRequest); }
        set {
            if (value != isNextAbilityNodeRequest) {
                var index = BossComponentsLookup.NextAbilityNodeRequest;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.nextAbilityNodeRequestComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback NextAbilityNodeRequest instance.
    /// </summary>
    static readonly Gameplay.Bosses.NextAbilityNodeRequest nextAbilityNodeRequestComponent = new Gameplay.Bosses.NextAbilityNodeRequest();

    /// <summary>
    /// Tag toggle for Parallel, using the same guarded path as the other tags.
    /// </summary>
    public bool isParallel {
        get { return HasComponent(BossComponentsLookup.Parallel); }
        set {
            if (value != isParallel) {
                var index = BossComponentsLookup.Parallel;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.parallelComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback Parallel instance.
    /// </summary>
    static readonly Gameplay.Bosses.AbilityScenarios.Parallel parallelComponent = new Gameplay.Bosses.AbilityScenarios.Parallel();

    /// <summary>
    /// Tag toggle for PikeAttackAbility. It is independent of the enhanced variant.
    /// </summary>
    public bool isPikeAttackAbility {
        get { return HasComponent(BossComponentsLookup.PikeAttackAbility); }
        set {
            if (value != isPikeAttackAbility) {
                var index = BossComponentsLookup.PikeAttackAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.pikeAttackAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback PikeAttackAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.PikeAttackAbility pikeAttackAbilityComponent = new Gameplay.Bosses.Midgets.PikeAttackAbility();

    /// <summary>
    /// Tag toggle for PlayAbility. Separate from isAllyPlayAbility.
    /// </summary>
    public bool isPlayAbility {
        get { return HasComponent(BossComponentsLookup.PlayAbility); }
        set {
            if (value != isPlayAbility) {
                var index = BossComponentsLookup.PlayAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.playAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback PlayAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.PlayAbility playAbilityComponent = new Gameplay.Bosses.Common.PlayAbility();

    /// <summary>
    /// Returns the ProjectileParamsComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.ProjectileParamsComponent projectileParams {
        get { return (Gameplay.Bosses.Common.ProjectileParamsComponent)GetComponent(BossComponentsLookup.ProjectileParams); }
    }

    /// <summary>
    /// Unwraps the stored TossProjectileParams, a different type from the AttackProjectileParams in
    /// AttackProjectile.
    /// </summary>
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.TossProjectileParams ProjectileParams { get { return projectileParams.Value; } }

    public bool hasProjectileParams {
        get { return HasComponent(BossComponentsLookup.ProjectileParams); }
    }

    /// <summary>
    /// Attaches toss parameters. Fails if present.
    /// </summary>
    public BossEntity AddProjectileParams(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.TossProjectileParams newValue) {
        var index = BossComponentsLookup.ProjectileParams;
        var component = (Gameplay.Bosses.Common.ProjectileParamsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.ProjectileParamsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the parameters.
    /// </summary>
    public BossEntity ReplaceProjectileParams(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.TossProjectileParams newValue) {
        var index = BossComponentsLookup.ProjectileParams;
        var component = (Gameplay.Bosses.Common.ProjectileParamsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.ProjectileParamsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no parameters are attached.
    /// </summary>
    public BossEntity RemoveProjectileParams() {
        RemoveComponent(BossComponentsLookup.ProjectileParams);
        return this;
    }

    /// <summary>
    /// Tag toggle for ProjectileReadyToFall. It stays set until false is assigned.
    /// </summary>
    public bool isProjectileReadyToFall {
        get { return HasComponent(BossComponentsLookup.ProjectileReadyToFall); }
        set {
            if (value != isProjectileReadyToFall) {
                var index = BossComponentsLookup.ProjectileReadyToFall;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.projectileReadyToFallComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ProjectileReadyToFall instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.ProjectileReadyToFall projectileReadyToFallComponent = new Gameplay.Bosses.Midgets.ProjectileReadyToFall();

    /// <summary>
    /// Returns the PromiseHandle component wrapper.
    /// </summary>
    public Common.Timers.Delays.PromiseHandle promiseHandle {
        get { return (Common.Timers.Delays.PromiseHandle)GetComponent(BossComponentsLookup.PromiseHandle); }
    }

    /// <summary>
    /// Unwraps the stored RSG IPendingPromise. Reading it neither resolves nor rejects the promise.
    /// </summary>
    public RSG.IPendingPromise PromiseHandle { get { return promiseHandle.Value; } }

    public bool hasPromiseHandle {
        get { return HasComponent(BossComponentsLookup.PromiseHandle); }
    }

    /// <summary>
    /// Stores the pending promise reference. Fails if a handle is already attached.
    /// </summary>
    public BossEntity AddPromiseHandle(RSG.IPendingPromise newValue) {
        var index = BossComponentsLookup.PromiseHandle;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swapping stops this entity from referring to the earlier promise. That promise is neither
    /// resolved nor rejected here.
    /// </summary>
    public BossEntity ReplacePromiseHandle(RSG.IPendingPromise newValue) {
        var index = BossComponentsLookup.PromiseHandle;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the handle without settling the promise.
    /// </summary>
    public BossEntity RemovePromiseHandle() {
        RemoveComponent(BossComponentsLookup.PromiseHandle);
        return this;
    }

    /// <summary>
    /// Returns the RandomSpawnSettingsComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.RandomSpawnSettingsComponent randomSpawnSettings {
        get { return (Gameplay.Bosses.Common.RandomSpawnSettingsComponent)GetComponent(BossComponentsLookup.RandomSpawnSettings); }
    }

    /// <summary>
    /// Unwraps the stored RandomSpawnSettings.
    /// </summary>
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.RandomSpawnSettings RandomSpawnSettings { get { return randomSpawnSettings.Value; } }

    public bool hasRandomSpawnSettings {
        get { return HasComponent(BossComponentsLookup.RandomSpawnSettings); }
    }

    /// <summary>
    /// Attaches settings. Fails if present.
    /// </summary>
    public BossEntity AddRandomSpawnSettings(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.RandomSpawnSettings newValue) {
        var index = BossComponentsLookup.RandomSpawnSettings;
        var component = (Gameplay.Bosses.Common.RandomSpawnSettingsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.RandomSpawnSettingsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps settings.
    /// </summary>
    public BossEntity ReplaceRandomSpawnSettings(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.RandomSpawnSettings newValue) {
        var index = BossComponentsLookup.RandomSpawnSettings;
        var component = (Gameplay.Bosses.Common.RandomSpawnSettingsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.RandomSpawnSettingsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no settings are attached.
    /// </summary>
    public BossEntity RemoveRandomSpawnSettings() {
        RemoveComponent(BossComponentsLookup.RandomSpawnSettings);
        return this;
    }

    /// <summary>
    /// Tag toggle for Ready. Setting it false when it is already false returns without error.
    /// </summary>
    public bool isReady {
        get { return HasComponent(BossComponentsLookup.Ready); }
        set {
            if (value != isReady) {
                var index = BossComponentsLookup.Ready;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.readyComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback Ready instance.
    /// </summary>
    static readonly Gameplay.Bosses.AbilityScenarios.Ready readyComponent = new Gameplay.Bosses.AbilityScenarios.Ready();

    /// <summary>
    /// Tag toggle for Resolving. It is separate from Solution and SolutionResolveAbility.
    /// </summary>
    public bool isResolving {
        get { return HasComponent(BossComponentsLookup.Resolving); }
        set {
            if (value != isResolving) {
                var index = BossComponentsLookup.Resolving;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.resolvingComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback Resolving instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Resolving resolvingComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Resolving();

    /// <summary>
    /// Returns the RolledValue component object.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue rolledValue {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue)GetComponent(BossComponentsLookup.RolledValue); }
    }

    /// <summary>
    /// Rolled result as an int, stored as given. No range from UnfairDiceConfig is applied here.
    /// </summary>
    public int RolledValue { get { return rolledValue.Value; } }

    public bool hasRolledValue {
        get { return HasComponent(BossComponentsLookup.RolledValue); }
    }

    /// <summary>
    /// Attaches the roll. Fails if a roll is already attached.
    /// </summary>
    public BossEntity AddRolledValue(int newValue) {
        var index = BossComponentsLookup.RolledValue;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or replaces the roll, so a fresh roll can overwrite the last one in place.
    /// </summary>
    public BossEntity ReplaceRolledValue(int newValue) {
        var index = BossComponentsLookup.RolledValue;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no roll is attached.
    /// </summary>
    public BossEntity RemoveRolledValue() {
        RemoveComponent(BossComponentsLookup.RolledValue);
        return this;
    }

    /// <summary>
    /// Tag toggle for SacrificeAttackAbility, using the same guarded add and remove as the other
    /// tags.
    /// </summary>
    public bool isSacrificeAttackAbility {
        get { return HasComponent(BossComponentsLookup.SacrificeAttackAbility); }
        set {
            if (value != isSacrificeAttackAbility) {
                var index = BossComponentsLookup.SacrificeAttackAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.sacrificeAttackAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback SacrificeAttackAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Midgets.SacrificeAttackAbility sacrificeAttackAbilityComponent = new Gameplay.Bosses.Midgets.SacrificeAttackAbility();

    /// <summary>
    /// Returns the SelectedSpawnPointsComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.SelectedSpawnPointsComponent selectedSpawnPoints {
        get { return (Gameplay.Bosses.Common.SelectedSpawnPointsComponent)GetComponent(BossComponentsLookup.SelectedSpawnPoints); }
    }

    /// <summary>
    /// Returns the stored SpawnPointId list itself. Nothing here checks that its ids appear in
    /// SpawnPoints.
    /// </summary>
    public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Spawn.SpawnPointId> SelectedSpawnPoints { get { return selectedSpawnPoints.Value; } }

    public bool hasSelectedSpawnPoints {
        get { return HasComponent(BossComponentsLookup.SelectedSpawnPoints); }
    }

    /// <summary>
    /// Stores the caller's list by reference. Fails if present.
    /// </summary>
    public BossEntity AddSelectedSpawnPoints(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Spawn.SpawnPointId> newValue) {
        var index = BossComponentsLookup.SelectedSpawnPoints;
        var component = (Gameplay.Bosses.Common.SelectedSpawnPointsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.SelectedSpawnPointsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the selection.
    /// </summary>
    public BossEntity ReplaceSelectedSpawnPoints(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Spawn.SpawnPointId> newValue) {
        var index = BossComponentsLookup.SelectedSpawnPoints;
        var component = (Gameplay.Bosses.Common.SelectedSpawnPointsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.SelectedSpawnPointsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails if no selection is attached.
    /// </summary>
    public BossEntity RemoveSelectedSpawnPoints() {
        RemoveComponent(BossComponentsLookup.SelectedSpawnPoints);
        return this;
    }

    /// <summary>
    /// Tag toggle for SequencePause. It is recorded only; nothing here pauses anything.
    /// </summary>
    public bool isSequencePause {
        get { return HasComponent(BossComponentsLookup.SequencePause); }
        set {
            if (value != isSequencePause) {
                var index = BossComponentsLookup.SequencePause;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.sequencePauseComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback SequencePause instance.
    /// </summary>
    static readonly Gameplay.Bosses.AbilityScenarios.SequencePause sequencePauseComponent = new Gameplay.Bosses.AbilityScenarios.SequencePause();

    /// <summary>
    /// Tag toggle for ShootingAttackAbility. It does not require BulletPrefab to be attached.
    /// </summary>
    public bool isShootingAttackAbility {
        get { return HasComponent(BossComponentsLookup.ShootingAttackAbility); }
        set {
            if (value != isShootingAttackAbility) {
                var index = BossComponentsLookup.ShootingAttackAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.shootingAttackAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ShootingAttackAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ShootingAttackAbility shootingAttackAbilityComponent = new Gameplay.Bosses.Common.ShootingAttackAbility();

    /// <summary>
    /// Tag toggle for ShrapnelShotAbility, using the same guarded path as the other tags.
    /// </summary>
    public bool isShrapnelShotAbility {
        get { return HasComponent(BossComponentsLookup.ShrapnelShotAbility); }
        set {
            if (value != isShrapnelShotAbility) {
                var index = BossComponentsLookup.ShrapnelShotAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.shrapnelShotAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ShrapnelShotAbility instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.ShrapnelShotAbility shrapnelShotAbilityComponent = new CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.ShrapnelShotAbility();

    /// <summary>
    /// Tag toggle for Solution. Independent of Resolving.
    /// </summary>
    public bool isSolution {
        get { return HasComponent(BossComponentsLookup.Solution); }
        set {
            if (value != isSolution) {
                var index = BossComponentsLookup.Solution;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.solutionComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback Solution instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Solution solutionComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Solution();

    /// <summary>
    /// Tag toggle for SolutionResolveAbility. Setting it does not set Resolving or Solution.
    /// </summary>
    public bool isSolutionResolveAbility {
        get { return HasComponent(BossComponentsLookup.SolutionResolveAbility); }
        set {
            if (value != isSolutionResolveAbility) {
                var index = BossComponentsLookup.SolutionResolveAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.solutionResolveAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback SolutionResolveAbility instance.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.SolutionResolveAbility solutionResolveAbilityComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.SolutionResolveAbility();

    /// <summary>
    /// Tag toggle for SpawnAbility. It is separate from AllySpawnAbility and does not attach
    /// SpawnPrefab or SpawnPoints.
    /// </summary>
    public bool isSpawnAbility {
        get { return HasComponent(BossComponentsLookup.SpawnAbility); }
        set {
            if (value != isSpawnAbility) {
                var index = BossComponentsLookup.SpawnAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.spawnAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback SpawnAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.SpawnAbility spawnAbilityComponent = new Gameplay.Bosses.Common.SpawnAbility();

    /// <summary>
    /// Returns the SpawnFx component wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.SpawnFx spawnFx {
        get { return (Gameplay.Bosses.Common.SpawnFx)GetComponent(BossComponentsLookup.SpawnFx); }
    }

    /// <summary>
    /// Unwraps the stored SpriteFX reference.
    /// </summary>
    public Assets.CodeBase.View.Components.SpriteFX SpawnFx { get { return spawnFx.Value; } }

    public bool hasSpawnFx {
        get { return HasComponent(BossComponentsLookup.SpawnFx); }
    }

    /// <summary>
    /// Attaches the effect reference. Fails if present.
    /// </summary>
    public BossEntity AddSpawnFx(Assets.CodeBase.View.Components.SpriteFX newValue) {
        var index = BossComponentsLookup.SpawnFx;
        var component = (Gameplay.Bosses.Common.SpawnFx)CreateComponent(index, typeof(Gameplay.Bosses.Common.SpawnFx));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the effect.
    /// </summary>
    public BossEntity ReplaceSpawnFx(Assets.CodeBase.View.Components.SpriteFX newValue) {
        var index = BossComponentsLookup.SpawnFx;
        var component = (Gameplay.Bosses.Common.SpawnFx)CreateComponent(index, typeof(Gameplay.Bosses.Common.SpawnFx));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no effect is attached.
    /// </summary>
    public BossEntity RemoveSpawnFx() {
        RemoveComponent(BossComponentsLookup.SpawnFx);
        return this;
    }

    /// <summary>
    /// Returns the SpawnPointsComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.SpawnPointsComponent spawnPoints {
        get { return (Gameplay.Bosses.Common.SpawnPointsComponent)GetComponent(BossComponentsLookup.SpawnPoints); }
    }

    /// <summary>
    /// Returns the stored list of SpawnPoint entries, not a copy.
    /// </summary>
    public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Spawn.SpawnPoint> SpawnPoints { get { return spawnPoints.Value; } }

    public bool hasSpawnPoints {
        get { return HasComponent(BossComponentsLookup.SpawnPoints); }
    }

    /// <summary>
    /// Attaches the list by reference. Fails if present.
    /// </summary>
    public BossEntity AddSpawnPoints(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Spawn.SpawnPoint> newValue) {
        var index = BossComponentsLookup.SpawnPoints;
        var component = (Gameplay.Bosses.Common.SpawnPointsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.SpawnPointsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the list. SelectedSpawnPoints is not re-filtered against it.
    /// </summary>
    public BossEntity ReplaceSpawnPoints(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Spawn.SpawnPoint> newValue) {
        var index = BossComponentsLookup.SpawnPoints;
        var component = (Gameplay.Bosses.Common.SpawnPointsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.SpawnPointsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no list is attached.
    /// </summary>
    public BossEntity RemoveSpawnPoints() {
        RemoveComponent(BossComponentsLookup.SpawnPoints);
        return this;
    }

    /// <summary>
    /// Returns the SpawnPrefab component wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.SpawnPrefab spawnPrefab {
        get { return (Gameplay.Bosses.Common.SpawnPrefab)GetComponent(BossComponentsLookup.SpawnPrefab); }
    }

    /// <summary>
    /// Unwraps the stored GameObject prefab reference. Nothing is instantiated here.
    /// </summary>
    public UnityEngine.GameObject SpawnPrefab { get { return spawnPrefab.Value; } }

    public bool hasSpawnPrefab {
        get { return HasComponent(BossComponentsLookup.SpawnPrefab); }
    }

    /// <summary>
    /// Attaches the prefab. Fails if present.
    /// </summary>
    public BossEntity AddSpawnPrefab(UnityEngine.GameObject newValue) {
        var index = BossComponentsLookup.SpawnPrefab;
        var component = (Gameplay.Bosses.Common.SpawnPrefab)CreateComponent(index, typeof(Gameplay.Bosses.Common.SpawnPrefab));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the prefab.
    /// </summary>
    public BossEntity ReplaceSpawnPrefab(UnityEngine.GameObject newValue) {
        var index = BossComponentsLookup.SpawnPrefab;
        var component = (Gameplay.Bosses.Common.SpawnPrefab)CreateComponent(index, typeof(Gameplay.Bosses.Common.SpawnPrefab));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no prefab is attached.
    /// </summary>
    public BossEntity RemoveSpawnPrefab() {
        RemoveComponent(BossComponentsLookup.SpawnPrefab);
        return this;
    }

    /// <summary>
    /// Returns the Speed component object.
    /// </summary>
    public Gameplay.Bosses.Common.Speed speed {
        get { return (Gameplay.Bosses.Common.Speed)GetComponent(BossComponentsLookup.Speed); }
    }

    /// <summary>
    /// Speed as a float, stored without checks.
    /// </summary>
    public float Speed { get { return speed.Value; } }

    public bool hasSpeed {
        get { return HasComponent(BossComponentsLookup.Speed); }
    }

    /// <summary>
    /// Attaches speed. Fails if present.
    /// </summary>
    public BossEntity AddSpeed(float newValue) {
        var index = BossComponentsLookup.Speed;
        var component = (Gameplay.Bosses.Common.Speed)CreateComponent(index, typeof(Gameplay.Bosses.Common.Speed));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or overwrites speed. For example, after ReplaceSpeed(2.5f), Speed reads 2.5.
    /// </summary>
    public BossEntity ReplaceSpeed(float newValue) {
        var index = BossComponentsLookup.Speed;
        var component = (Gameplay.Bosses.Common.Speed)CreateComponent(index, typeof(Gameplay.Bosses.Common.Speed));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no speed is attached.
    /// </summary>
    public BossEntity RemoveSpeed() {
        RemoveComponent(BossComponentsLookup.Speed);
        return this;
    }

    /// <summary>
    /// Tag toggle for StartCast. It is not cleared by setting isEndCast.
    /// </summary>
    public bool isStartCast {
        get { return HasComponent(BossComponentsLookup.StartCast); }
        set {
            if (value != isStartCast) {
                var index = BossComponentsLookup.StartCast;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.startCastComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback StartCast instance.
    /// </summary>
    static readonly Gameplay.Bosses.Magician.StartCast startCastComponent = new Gameplay.Bosses.Magician.StartCast();

    /// <summary>
    /// Tag toggle for StartEmitEffectsAbility. It does not require EmitParams to be present.
    /// </summary>
    public bool isStartEmitEffectsAbility {
        get { return HasComponent(BossComponentsLookup.StartEmitEffectsAbility); }
        set {
            if (value != isStartEmitEffectsAbility) {
                var index = BossComponentsLookup.StartEmitEffectsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.startEmitEffectsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback StartEmitEffectsAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.StartEmitEffectsAbility startEmitEffectsAbilityComponent = new Gameplay.Bosses.Common.StartEmitEffectsAbility();

    /// <summary>
    /// Returns the SummonFx component wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.SummonFx summonFx {
        get { return (Gameplay.Bosses.Common.SummonFx)GetComponent(BossComponentsLookup.SummonFx); }
    }

    /// <summary>
    /// Unwraps the stored GameObject reference.
    /// </summary>
    public UnityEngine.GameObject SummonFx { get { return summonFx.Value; } }

    public bool hasSummonFx {
        get { return HasComponent(BossComponentsLookup.SummonFx); }
    }

    /// <summary>
    /// Attaches the effect object. Fails if present.
    /// </summary>
    public BossEntity AddSummonFx(UnityEngine.GameObject newValue) {
        var index = BossComponentsLookup.SummonFx;
        var component = (Gameplay.Bosses.Common.SummonFx)CreateComponent(index, typeof(Gameplay.Bosses.Common.SummonFx));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the effect object.
    /// </summary>
    public BossEntity ReplaceSummonFx(UnityEngine.GameObject newValue) {
        var index = BossComponentsLookup.SummonFx;
        var component = (Gameplay.Bosses.Common.SummonFx)CreateComponent(index, typeof(Gameplay.Bosses.Common.SummonFx));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when nothing is attached.
    /// </summary>
    public BossEntity RemoveSummonFx() {
        RemoveComponent(BossComponentsLookup.SummonFx);
        return this;
    }

    /// <summary>
    /// Returns the SummonPointComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.SummonPointComponent summonPoint {
        get { return (Gameplay.Bosses.Common.SummonPointComponent)GetComponent(BossComponentsLookup.SummonPoint); }
    }

    /// <summary>
    /// Unwraps the stored SummonPoint.
    /// </summary>
    public CodeBase.Gameplay.Bosses.Common.Summon.SummonPoint SummonPoint { get { return summonPoint.Value; } }

    public bool hasSummonPoint {
        get { return HasComponent(BossComponentsLookup.SummonPoint); }
    }

    /// <summary>
    /// Attaches the point. Fails if present.
    /// </summary>
    public BossEntity AddSummonPoint(CodeBase.Gameplay.Bosses.Common.Summon.SummonPoint newValue) {
        var index = BossComponentsLookup.SummonPoint;
        var component = (Gameplay.Bosses.Common.SummonPointComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.SummonPointComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the point.
    /// </summary>
    public BossEntity ReplaceSummonPoint(CodeBase.Gameplay.Bosses.Common.Summon.SummonPoint newValue) {
        var index = BossComponentsLookup.SummonPoint;
        var component = (Gameplay.Bosses.Common.SummonPointComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.SummonPointComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no point is attached.
    /// </summary>
    public BossEntity RemoveSummonPoint() {
        RemoveComponent(BossComponentsLookup.SummonPoint);
        return this;
    }

    /// <summary>
    /// Returns the SummonTypeIds component wrapper.
    /// </summary>
    public Gameplay.Bosses.Midgets.SummonTypeIds summonTypeIds {
        get { return (Gameplay.Bosses.Midgets.SummonTypeIds)GetComponent(BossComponentsLookup.SummonTypeIds); }
    }

    /// <summary>
    /// Returns the stored MonsterTypeId array itself. Writing into it changes the component's
    /// contents with no notification.
    /// </summary>
    public Assets.CodeBase.StaticData.EntityIds.MonsterTypeId[] SummonTypeIds { get { return summonTypeIds.Value; } }

    public bool hasSummonTypeIds {
        get { return HasComponent(BossComponentsLookup.SummonTypeIds); }
    }

    /// <summary>
    /// Stores the array by reference. Its length is not checked, so an empty array is accepted.
    /// </summary>
    public BossEntity AddSummonTypeIds(Assets.CodeBase.StaticData.EntityIds.MonsterTypeId[] newValue) {
        var index = BossComponentsLookup.SummonTypeIds;
        var component = (Gameplay.Bosses.Midgets.SummonTypeIds)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.SummonTypeIds));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the array object.
    /// </summary>
    public BossEntity ReplaceSummonTypeIds(Assets.CodeBase.StaticData.EntityIds.MonsterTypeId[] newValue) {
        var index = BossComponentsLookup.SummonTypeIds;
        var component = (Gameplay.Bosses.Midgets.SummonTypeIds)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.SummonTypeIds));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no ids are attached.
    /// </summary>
    public BossEntity RemoveSummonTypeIds() {
        RemoveComponent(BossComponentsLookup.SummonTypeIds);
        return this;
    }

    /// <summary>
    /// Returns the TargetAllyPositionsComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.TargetAllyPositionsComponent targetAllyPositions {
        get { return (Gameplay.Bosses.Common.TargetAllyPositionsComponent)GetComponent(BossComponentsLookup.TargetAllyPositions); }
    }

    /// <summary>
    /// Returns the stored AllyPosition list itself. It is kept apart from the AllyPositions list.
    /// </summary>
    public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> TargetAllyPositions { get { return targetAllyPositions.Value; } }

    public bool hasTargetAllyPositions {
        get { return HasComponent(BossComponentsLookup.TargetAllyPositions); }
    }

    /// <summary>
    /// Attaches the list by reference. Fails if present.
    /// </summary>
    public BossEntity AddTargetAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue) {
        var index = BossComponentsLookup.TargetAllyPositions;
        var component = (Gameplay.Bosses.Common.TargetAllyPositionsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.TargetAllyPositionsComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the list and raises the matching notification.
    /// </summary>
    public BossEntity ReplaceTargetAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue) {
        var index = BossComponentsLookup.TargetAllyPositions;
        var component = (Gameplay.Bosses.Common.TargetAllyPositionsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.TargetAllyPositionsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when the list component is absent.
    /// </summary>
    public BossEntity RemoveTargetAllyPositions() {
        RemoveComponent(BossComponentsLookup.TargetAllyPositions);
        return this;
    }

    /// <summary>
    /// Tag toggle for TeleportAbility. It does not need TeleportPoint to be attached first.
    /// </summary>
    public bool isTeleportAbility {
        get { return HasComponent(BossComponentsLookup.TeleportAbility); }
        set {
            if (value != isTeleportAbility) {
                var index = BossComponentsLookup.TeleportAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.teleportAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback TeleportAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.TeleportAbility teleportAbilityComponent = new Gameplay.Bosses.Common.TeleportAbility();

    /// <summary>
    /// Returns the TeleportPointComponent wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.TeleportPointComponent teleportPoint {
        get { return (Gameplay.Bosses.Common.TeleportPointComponent)GetComponent(BossComponentsLookup.TeleportPoint); }
    }

    /// <summary>
    /// Unwraps the stored TeleportPoint.
    /// </summary>
    public CodeBase.Gameplay.Bosses.Common.Teleport.TeleportPoint TeleportPoint { get { return teleportPoint.Value; } }

    public bool hasTeleportPoint {
        get { return HasComponent(BossComponentsLookup.TeleportPoint); }
    }

    /// <summary>
    /// Attaches the destination. Fails if one is set.
    /// </summary>
    public BossEntity AddTeleportPoint(CodeBase.Gameplay.Bosses.Common.Teleport.TeleportPoint newValue) {
        var index = BossComponentsLookup.TeleportPoint;
        var component = (Gameplay.Bosses.Common.TeleportPointComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.TeleportPointComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the destination.
    /// </summary>
    public BossEntity ReplaceTeleportPoint(CodeBase.Gameplay.Bosses.Common.Teleport.TeleportPoint newValue) {
        var index = BossComponentsLookup.TeleportPoint;
        var component = (Gameplay.Bosses.Common.TeleportPointComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.TeleportPointComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no destination is attached.
    /// </summary>
    public BossEntity RemoveTeleportPoint() {
        RemoveComponent(BossComponentsLookup.TeleportPoint);
        return this;
    }

    /// <summary>
    /// Tag toggle for ThrowCustomProjectileAbility. Separate from its ally variant.
    /// </summary>
    public bool isThrowCustomProjectileAbility {
        get { return HasComponent(BossComponentsLookup.ThrowCustomProjectileAbility); }
        set {
            if (value != isThrowCustomProjectileAbility) {
                var index = BossComponentsLookup.ThrowCustomProjectileAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.throwCustomProjectileAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ThrowCustomProjectileAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ThrowCustomProjectileAbility throwCustomProjectileAbilityComponent = new Gameplay.Bosses.Common.ThrowCustomProjectileAbility();

    /// <summary>
    /// Tag toggle for ThrowObjectsAbility. It does not require ThrowableObjectPrefab.
    /// </summary>
    public bool isThrowObjectsAbility {
        get { return HasComponent(BossComponentsLookup.ThrowObjectsAbility); }
        set {
            if (value != isThrowObjectsAbility) {
                var index = BossComponentsLookup.ThrowObjectsAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.throwObjectsAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ThrowObjectsAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ThrowObjectsAbility throwObjectsAbilityComponent = new Gameplay.Bosses.Common.ThrowObjectsAbility();

    /// <summary>
    /// Tag toggle for ThrowProjectileAbility, independent of the custom and ally variants.
    /// </summary>
    public bool isThrowProjectileAbility {
        get { return HasComponent(BossComponentsLookup.ThrowProjectileAbility); }
        set {
            if (value != isThrowProjectileAbility) {
                var index = BossComponentsLookup.ThrowProjectileAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.throwProjectileAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback ThrowProjectileAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.ThrowProjectileAbility throwProjectileAbilityComponent = new Gameplay.Bosses.Common.ThrowProjectileAbility();

    /// <summary>
    /// Returns the ThrowableObjectPrefab component wrapper.
    /// </summary>
    public Gameplay.Bosses.Common.ThrowableObjectPrefab throwableObjectPrefab {
        get { return (Gameplay.Bosses.Common.ThrowableObjectPrefab)GetComponent(BossComponentsLookup.ThrowableObjectPrefab); }
    }

    /// <summary>
    /// Unwraps the stored ThrowableObject reference.
    /// </summary>
    public CodeBase.Gameplay.Projectiles.Views.ThrowableObject ThrowableObjectPrefab { get { return throwableObjectPrefab.Value; } }

    public bool hasThrowableObjectPrefab {
        get { return HasComponent(BossComponentsLookup.ThrowableObjectPrefab); }
    }

    /// <summary>
    /// Attaches the prefab. Fails if present.
    /// </summary>
    public BossEntity AddThrowableObjectPrefab(CodeBase.Gameplay.Projectiles.Views.ThrowableObject newValue) {
        var index = BossComponentsLookup.ThrowableObjectPrefab;
        var component = (Gameplay.Bosses.Common.ThrowableObjectPrefab)CreateComponent(index, typeof(Gameplay.Bosses.Common.ThrowableObjectPrefab));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the prefab.
    /// </summary>
    public BossEntity ReplaceThrowableObjectPrefab(CodeBase.Gameplay.Projectiles.Views.ThrowableObject newValue) {
        var index = BossComponentsLookup.ThrowableObjectPrefab;
        var component = (Gameplay.Bosses.Common.ThrowableObjectPrefab)CreateComponent(index, typeof(Gameplay.Bosses.Common.ThrowableObjectPrefab));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when nothing is attached.
    /// </summary>
    public BossEntity RemoveThrowableObjectPrefab() {
        RemoveComponent(BossComponentsLookup.ThrowableObjectPrefab);
        return this;
    }

    /// <summary>
    /// Tag toggle for UltimateSwordAbility. Its component type comes from the nested
    /// WitchhunterComponents class.
    /// </summary>
    public bool isUltimateSwordAbility {
        get { return HasComponent(BossComponentsLookup.UltimateSwordAbility); }
        set {
            if (value != isUltimateSwordAbility) {
                var index = BossComponentsLookup.UltimateSwordAbility;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.ultimateSwordAbilityComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback UltimateSwordAbility instance.
    /// </summary>
    static readonly Gameplay.Bosses.FishermenTown.WitchhunterStorgz.WitchhunterComponents.UltimateSwordAbility ultimateSwordAbilityComponent = new Gameplay.Bosses.FishermenTown.WitchhunterStorgz.WitchhunterComponents.UltimateSwordAbility();

    /// <summary>
    /// Returns the UnfairDiceConfigComponent wrapper.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent unfairDiceConfig {
        get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent)GetComponent(BossComponentsLookup.UnfairDiceConfig); }
    }

    /// <summary>
    /// Unwraps the stored UnfairDiceConfig. RolledValue is not derived from it here.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfig UnfairDiceConfig { get { return unfairDiceConfig.Value; } }

    public bool hasUnfairDiceConfig {
        get { return HasComponent(BossComponentsLookup.UnfairDiceConfig); }
    }

    /// <summary>
    /// Attaches the config. Fails if present.
    /// </summary>
    public BossEntity AddUnfairDiceConfig(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfig newValue) {
        var index = BossComponentsLookup.UnfairDiceConfig;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the config, leaving any RolledValue unchanged.
    /// </summary>
    public BossEntity ReplaceUnfairDiceConfig(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfig newValue) {
        var index = BossComponentsLookup.UnfairDiceConfig;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no config is attached.
    /// </summary>
    public BossEntity RemoveUnfairDiceConfig() {
        RemoveComponent(BossComponentsLookup.UnfairDiceConfig);
        return this;
    }

    /// <summary>
    /// Tag toggle for WithoutCastPoint. It can coexist with ApplyEffectOnCastPointAbility, since
    /// nothing here excludes one from the other.
    /// </summary>
    public bool isWithoutCastPoint {
        get { return HasComponent(BossComponentsLookup.WithoutCastPoint); }
        set {
            if (value != isWithoutCastPoint) {
                var index = BossComponentsLookup.WithoutCastPoint;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : BossEntity.withoutCastPointComponent;

                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Fallback WithoutCastPoint instance.
    /// </summary>
    static readonly Gameplay.Bosses.Common.WithoutCastPoint withoutCastPointComponent = new Gameplay.Bosses.Common.WithoutCastPoint();

    /// <summary>
    /// Returns the WorldPosition component object.
    /// </summary>
    public Gameplay.Components.WorldPosition worldPosition {
        get { return (Gameplay.Components.WorldPosition)GetComponent(BossComponentsLookup.WorldPosition); }
    }

    /// <summary>
    /// Returns a copy of the stored Vector3. Moving the entity means calling ReplaceWorldPosition,
    /// not editing this copy.
    /// </summary>
    public UnityEngine.Vector3 WorldPosition { get { return worldPosition.Value; } }

    public bool hasWorldPosition {
        get { return HasComponent(BossComponentsLookup.WorldPosition); }
    }

    /// <summary>
    /// Attaches the position. Fails if present.
    /// </summary>
    public BossEntity AddWorldPosition(UnityEngine.Vector3 newValue) {
        var index = BossComponentsLookup.WorldPosition;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the position. Each call raises a replaced notification, so systems reacting to
    /// position changes run even when the same Vector3 is passed.
    /// </summary>
    public BossEntity ReplaceWorldPosition(UnityEngine.Vector3 newValue) {
        var index = BossComponentsLookup.WorldPosition;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Fails when no position is attached.
    /// </summary>
    public BossEntity RemoveWorldPosition() {
        RemoveComponent(BossComponentsLookup.WorldPosition);
        return this;
    }
}
