/*
 * Typed accessors for a group of GameEntity component slots, each slot addressed by an index
 * constant from GameComponentsLookup. Value slots get a getter, a has-check, and Add, Replace and
 * Remove methods that fill a component obtained from CreateComponent and pass it to the entity's
 * base add, replace or remove call. Flag slots get a single bool property that attaches or
 * detaches a component with no data. CreateComponent and the flag setters reuse instances from
 * per-index pools when one is waiting, so a removed component may be handed out again later. Every
 * mutator returns this so calls can be chained. Add expects an empty slot and Remove expects a
 * filled one, while Replace works in either state.
 */
using System.Collections.Generic;

public sealed partial class GameEntity : Entitas.Entity, IDestroyTimerEntity<GameEntity>, IDestructedEntity, IEffectLinkEntity<GameEntity>, IEffectsEntity<GameEntity>, IElectricEntity, IElementEntity<GameEntity>, IEntityLinkEntity<GameEntity> {

    /// <summary>
    /// Sets the timer through ReplaceComponent, which also adds the component when the entity has
    /// none, so this one method both starts and updates the timer; for example,
    /// ReplaceDestroyTimer(2.5f) on an entity without a timer leaves it holding a DestroyTimer
    /// whose Value is 2.5.
    /// </summary>
    public GameEntity ReplaceDestroyTimer(float newValue) {
        var index = GameComponentsLookup.DestroyTimer;
        // A pooled instance keeps whatever it held when it was removed, so Value has to be
        // overwritten here before the component is attached.
        var component = (Common.Timers.DestroyTimer.DestroyTimer)CreateComponent(index, typeof(Common.Timers.DestroyTimer.DestroyTimer));
        component.Value = newValue;
        // Writing Value first and replacing second means listeners notified by ReplaceComponent
        // read the new number, not the previous one.
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// The base entity rejects removal from an empty slot, so callers need the timer to be present
    /// before calling this.
    /// </summary>
    public GameEntity RemoveDestroyTimer() {
        RemoveComponent(GameComponentsLookup.DestroyTimer);
        return this;
    }

    /// <summary>
    /// Reading reports whether the Destructed component is present. Writing true attaches it and
    /// writing false detaches it, so the flag's state lives entirely in the entity's component
    /// table and not in a field.
    /// </summary>
    public bool isDestructed {
        get { return HasComponent(GameComponentsLookup.Destructed); }
        set {
            // The comparison makes repeated writes harmless. Setting true twice would otherwise
            // call AddComponent on an occupied slot, and setting false on an entity without the
            // flag would call RemoveComponent on an empty one, and the base entity refuses both.
            if (value != isDestructed) {
                var index = GameComponentsLookup.Destructed;
                if (value) {
                    // A flag carries no data, so any instance will do. A pooled one is reused when
                    // the pool has entries, and destructedComponent is the fallback when the pool
                    // is empty.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destructedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts the stored component to its concrete type. The capitalised DirectedAttackArray
    /// property below reads straight through to its Value, so check hasDirectedAttackArray before
    /// using either one when the component may be absent.
    /// </summary>
    public Gameplay.DirectedAttacks.DirectedAttackArrayComponent directedAttackArray { get { return (Gameplay.DirectedAttacks.DirectedAttackArrayComponent)GetComponent(GameComponentsLookup.DirectedAttackArray); } }
    public Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray DirectedAttackArray { get { return directedAttackArray.Value; } }
    public bool hasDirectedAttackArray { get { return HasComponent(GameComponentsLookup.DirectedAttackArray); } }

    /// <summary>
    /// The slot must be empty, otherwise the base entity rejects the add. Use
    /// ReplaceDirectedAttackArray when the component may already be there.
    /// </summary>
    public GameEntity AddDirectedAttackArray(Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray newValue) {
        var index = GameComponentsLookup.DirectedAttackArray;
        var component = (Gameplay.DirectedAttacks.DirectedAttackArrayComponent)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackArrayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swaps in a freshly filled component instead of editing the current one in place. This way
    /// the change is announced through the replace notification, and the old instance can go back
    /// to its pool.
    /// </summary>
    public GameEntity ReplaceDirectedAttackArray(Gameplay.DirectedAttacks.Behaviors.Array.DirectedAttackArray newValue) {
        var index = GameComponentsLookup.DirectedAttackArray;
        var component = (Gameplay.DirectedAttacks.DirectedAttackArrayComponent)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackArrayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Like every Remove here it returns this, so it can sit in a chain such as
    /// entity.RemoveDirectedAttackArray().RemoveDirectedAttackId().
    /// </summary>
    public GameEntity RemoveDirectedAttackArray() {
        RemoveComponent(GameComponentsLookup.DirectedAttackArray);
        return this;
    }

    public Gameplay.DirectedAttacks.DirectedAttackId directedAttackId { get { return (Gameplay.DirectedAttacks.DirectedAttackId)GetComponent(GameComponentsLookup.DirectedAttackId); } }
    /// <summary>
    /// Unwraps the int id. An int cannot be null, so a Value of 0 looks like any other id, and only
    /// hasDirectedAttackId tells an entity holding id 0 apart from one with no id at all.
    /// </summary>
    public int DirectedAttackId { get { return directedAttackId.Value; } }
    public bool hasDirectedAttackId { get { return HasComponent(GameComponentsLookup.DirectedAttackId); } }

    /// <summary>
    /// Value is set before AddComponent because the add notifies listeners straight away, and they
    /// would otherwise read whatever the pooled instance last held.
    /// </summary>
    public GameEntity AddDirectedAttackId(int newValue) {
        var index = GameComponentsLookup.DirectedAttackId;
        var component = (Gameplay.DirectedAttacks.DirectedAttackId)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Use this rather than Remove followed by Add when changing the id. It keeps the slot filled
    /// throughout, so anything matching on the component's presence does not see it vanish and
    /// reappear.
    /// </summary>
    public GameEntity ReplaceDirectedAttackId(int newValue) {
        var index = GameComponentsLookup.DirectedAttackId;
        var component = (Gameplay.DirectedAttacks.DirectedAttackId)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDirectedAttackId() {
        RemoveComponent(GameComponentsLookup.DirectedAttackId);
        return this;
    }

    /// <summary>
    /// The slot holds a DirectedAttackPrefab wrapper whose Value is a DirectedAttack, and the
    /// capitalised property on the next line returns that inner object, not the wrapper.
    /// </summary>
    public Gameplay.DirectedAttacks.DirectedAttackPrefab directedAttackPrefab { get { return (Gameplay.DirectedAttacks.DirectedAttackPrefab)GetComponent(GameComponentsLookup.DirectedAttackPrefab); } }
    public Gameplay.DirectedAttacks.Behaviors.DirectedAttack DirectedAttackPrefab { get { return directedAttackPrefab.Value; } }
    public bool hasDirectedAttackPrefab { get { return HasComponent(GameComponentsLookup.DirectedAttackPrefab); } }

    /// <summary>
    /// Only the reference passed in is stored. The component then points at the same DirectedAttack
    /// object the caller holds, and changes made through either reference show through the other.
    /// </summary>
    public GameEntity AddDirectedAttackPrefab(Gameplay.DirectedAttacks.Behaviors.DirectedAttack newValue) {
        var index = GameComponentsLookup.DirectedAttackPrefab;
        var component = (Gameplay.DirectedAttacks.DirectedAttackPrefab)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackPrefab));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Even when newValue is the same DirectedAttack already stored, a new wrapper goes through
    /// ReplaceComponent, so listeners are still notified.
    /// </summary>
    public GameEntity ReplaceDirectedAttackPrefab(Gameplay.DirectedAttacks.Behaviors.DirectedAttack newValue) {
        var index = GameComponentsLookup.DirectedAttackPrefab;
        var component = (Gameplay.DirectedAttacks.DirectedAttackPrefab)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackPrefab));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDirectedAttackPrefab() {
        RemoveComponent(GameComponentsLookup.DirectedAttackPrefab);
        return this;
    }

    /// <summary>
    /// Same wrapper-and-payload split as the prefab slot: directedAttackSetup is the component and
    /// DirectedAttackSetup is the DirectedAttackSetup it carries.
    /// </summary>
    public Gameplay.DirectedAttacks.DirectedAttackSetupComponent directedAttackSetup { get { return (Gameplay.DirectedAttacks.DirectedAttackSetupComponent)GetComponent(GameComponentsLookup.DirectedAttackSetup); } }
    public Gameplay.DirectedAttacks.Behaviors.DirectedAttackSetup DirectedAttackSetup { get { return directedAttackSetup.Value; } }
    public bool hasDirectedAttackSetup { get { return HasComponent(GameComponentsLookup.DirectedAttackSetup); } }

    /// <summary>
    /// Fails on an entity that already has a setup. Replace handles the case where a setup may
    /// already exist.
    /// </summary>
    public GameEntity AddDirectedAttackSetup(Gameplay.DirectedAttacks.Behaviors.DirectedAttackSetup newValue) {
        var index = GameComponentsLookup.DirectedAttackSetup;
        var component = (Gameplay.DirectedAttacks.DirectedAttackSetupComponent)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackSetupComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDirectedAttackSetup(Gameplay.DirectedAttacks.Behaviors.DirectedAttackSetup newValue) {
        var index = GameComponentsLookup.DirectedAttackSetup;
        var component = (Gameplay.DirectedAttacks.DirectedAttackSetupComponent)CreateComponent(index, typeof(Gameplay.DirectedAttacks.DirectedAttackSetupComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDirectedAttackSetup() {
        RemoveComponent(GameComponentsLookup.DirectedAttackSetup);
        return this;
    }

    /// <summary>
    /// Toggles the DirectedAttackStart marker with the same guard-then-pool steps as isDestructed,
    /// using directedAttackStartComponent when the pool has nothing to pop.
    /// </summary>
    public bool isDirectedAttackStart {
        get { return HasComponent(GameComponentsLookup.DirectedAttackStart); }
        set {
            // For example, with the marker absent, writing false is skipped entirely, writing true
            // adds it, and a second true is skipped.
            if (value != isDirectedAttackStart) {
                var index = GameComponentsLookup.DirectedAttackStart;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : directedAttackStartComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for DisabledForRiposte. Reading it is only a presence check and never allocates.
    /// </summary>
    public bool isDisabledForRiposte {
        get { return HasComponent(GameComponentsLookup.DisabledForRiposte); }
        set {
            if (value != isDisabledForRiposte) {
                var index = GameComponentsLookup.DisabledForRiposte;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : disabledForRiposteComponent;

                    AddComponent(index, component);
                } else {
                    // Detaching passes through the base RemoveComponent, which is what lets a
                    // later true write find an instance to Pop from this index's pool.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for Disappeared, following the same add-on-true, remove-on-false rule with
    /// disappearedComponent as the fallback instance.
    /// </summary>
    public bool isDisappeared {
        get { return HasComponent(GameComponentsLookup.Disappeared); }
        set {
            if (value != isDisappeared) {
                var index = GameComponentsLookup.Disappeared;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : disappearedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The spell and isDodgeSpellUsed below are separate components. Clearing the used flag leaves
    /// the spell attached, and removing the spell leaves the flag as it was.
    /// </summary>
    public Gameplay.Components.DodgeSpellComponent dodgeSpell { get { return (Gameplay.Components.DodgeSpellComponent)GetComponent(GameComponentsLookup.DodgeSpell); } }
    public CodeBase.Gameplay.Mechanics.Skills.DodgeSpell DodgeSpell { get { return dodgeSpell.Value; } }
    public bool hasDodgeSpell { get { return HasComponent(GameComponentsLookup.DodgeSpell); } }

    /// <summary>
    /// The DodgeSpell reference is stored as given. The slot must be empty for the add to be
    /// accepted.
    /// </summary>
    public GameEntity AddDodgeSpell(CodeBase.Gameplay.Mechanics.Skills.DodgeSpell newValue) {
        var index = GameComponentsLookup.DodgeSpell;
        var component = (Gameplay.Components.DodgeSpellComponent)CreateComponent(index, typeof(Gameplay.Components.DodgeSpellComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDodgeSpell(CodeBase.Gameplay.Mechanics.Skills.DodgeSpell newValue) {
        var index = GameComponentsLookup.DodgeSpell;
        var component = (Gameplay.Components.DodgeSpellComponent)CreateComponent(index, typeof(Gameplay.Components.DodgeSpellComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDodgeSpell() {
        RemoveComponent(GameComponentsLookup.DodgeSpell);
        return this;
    }

    /// <summary>
    /// Marker for DodgeSpellUsed. Setting it false when it is already absent does nothing, thanks
    /// to the comparison below.
    /// </summary>
    public bool isDodgeSpellUsed {
        get { return HasComponent(GameComponentsLookup.DodgeSpellUsed); }
        set {
            if (value != isDodgeSpellUsed) {
                var index = GameComponentsLookup.DodgeSpellUsed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : dodgeSpellUsedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife drainedLife { get { return (CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife)GetComponent(GameComponentsLookup.DrainedLife); } }
    /// <summary>
    /// Holds a float amount. To raise it from 10 to 15, read DrainedLife (10), add 5 and call
    /// ReplaceDrainedLife(15). Writing drainedLife.Value directly would change the number without
    /// any replace notification.
    /// </summary>
    public float DrainedLife { get { return drainedLife.Value; } }
    public bool hasDrainedLife { get { return HasComponent(GameComponentsLookup.DrainedLife); } }

    /// <summary>
    /// Starts the amount at newValue. A second Add on the same entity is rejected, so later changes
    /// go through Replace.
    /// </summary>
    public GameEntity AddDrainedLife(float newValue) {
        var index = GameComponentsLookup.DrainedLife;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDrainedLife(float newValue) {
        var index = GameComponentsLookup.DrainedLife;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDrainedLife() {
        RemoveComponent(GameComponentsLookup.DrainedLife);
        return this;
    }

    /// <summary>
    /// Marker for EffectImmune. Like the other flags, its state is only whether the component is
    /// attached.
    /// </summary>
    public bool isEffectImmune {
        get { return HasComponent(GameComponentsLookup.EffectImmune); }
        set {
            if (value != isEffectImmune) {
                var index = GameComponentsLookup.EffectImmune;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : effectImmuneComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This slot stores its int in a field named Id rather than Value, and no shortcut property
    /// unwraps it, so callers read effectLink.Id after checking hasEffectLink.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.EffectLink effectLink { get { return (Gameplay.EffectProcessing.Common.EffectComponents.EffectLink)GetComponent(GameComponentsLookup.EffectLink); } }
    public bool hasEffectLink { get { return HasComponent(GameComponentsLookup.EffectLink); } }

    /// <summary>
    /// Fills Id, not Value, before attaching. The int itself is stored as is and nothing here
    /// checks that it refers to an existing effect.
    /// </summary>
    public GameEntity AddEffectLink(int newId) {
        var index = GameComponentsLookup.EffectLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.EffectLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink));
        component.Id = newId;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Re-points the link to newId whether or not a link already exists.
    /// </summary>
    public GameEntity ReplaceEffectLink(int newId) {
        var index = GameComponentsLookup.EffectLink;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.EffectLink)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink));
        component.Id = newId;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveEffectLink() {
        RemoveComponent(GameComponentsLookup.EffectLink);
        return this;
    }

    public Gameplay.Components.EffectPrototype effectPrototype { get { return (Gameplay.Components.EffectPrototype)GetComponent(GameComponentsLookup.EffectPrototype); } }
    /// <summary>
    /// Unwraps the EffectTypeId held by the EffectPrototype component. It is only meaningful when
    /// hasEffectPrototype is true.
    /// </summary>
    public Assets.CodeBase.StaticData.EntityIds.EffectTypeId EffectPrototype { get { return effectPrototype.Value; } }
    public bool hasEffectPrototype { get { return HasComponent(GameComponentsLookup.EffectPrototype); } }

    /// <summary>
    /// Attaches the prototype id. Use Replace for entities that may already carry one.
    /// </summary>
    public GameEntity AddEffectPrototype(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue) {
        var index = GameComponentsLookup.EffectPrototype;
        var component = (Gameplay.Components.EffectPrototype)CreateComponent(index, typeof(Gameplay.Components.EffectPrototype));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceEffectPrototype(Assets.CodeBase.StaticData.EntityIds.EffectTypeId newValue) {
        var index = GameComponentsLookup.EffectPrototype;
        var component = (Gameplay.Components.EffectPrototype)CreateComponent(index, typeof(Gameplay.Components.EffectPrototype));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveEffectPrototype() {
        RemoveComponent(GameComponentsLookup.EffectPrototype);
        return this;
    }

    public Gameplay.Combat.Attacks.Effects effects { get { return (Gameplay.Combat.Attacks.Effects)GetComponent(GameComponentsLookup.Effects); } }
    /// <summary>
    /// Returns the List object itself, so code that adds or removes items through it changes the
    /// stored list in place. No Replace call is involved, so nothing listening for component
    /// changes is told.
    /// </summary>
    public List<Gameplay.EffectProcessing.EffectDescription> Effects { get { return effects.Value; } }
    public bool hasEffects { get { return HasComponent(GameComponentsLookup.Effects); } }

    /// <summary>
    /// The list reference is stored as given, not copied. A list the caller keeps editing after
    /// this call is the same list the entity holds.
    /// </summary>
    public GameEntity AddEffects(List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = GameComponentsLookup.Effects;
        var component = (Gameplay.Combat.Attacks.Effects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Effects));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replacing with a new List announces the change. Passing back the same list after editing it
    /// still creates a new wrapper component, so the replace notification fires.
    /// </summary>
    public GameEntity ReplaceEffects(List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = GameComponentsLookup.Effects;
        var component = (Gameplay.Combat.Attacks.Effects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Effects));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveEffects() {
        RemoveComponent(GameComponentsLookup.Effects);
        return this;
    }

    /// <summary>
    /// Marker for Electric. The pooled-or-fallback instance is attached only when the flag actually
    /// changes from false to true.
    /// </summary>
    public bool isElectric {
        get { return HasComponent(GameComponentsLookup.Electric); }
        set {
            if (value != isElectric) {
                var index = GameComponentsLookup.Electric;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : electricComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for ElectricTwinsBoss. It is independent of isElectric, so setting one does not set
    /// or clear the other.
    /// </summary>
    public bool isElectricTwinsBoss {
        get { return HasComponent(GameComponentsLookup.ElectricTwinsBoss); }
        set {
            if (value != isElectricTwinsBoss) {
                var index = GameComponentsLookup.ElectricTwinsBoss;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : electricTwinsBossComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public Gameplay.Combat.Attacks.ElementComponent element { get { return (Gameplay.Combat.Attacks.ElementComponent)GetComponent(GameComponentsLookup.Element); } }
    /// <summary>
    /// Unwraps the Mechanics.Element held by the ElementComponent. Check hasElement first when the
    /// entity may not have one.
    /// </summary>
    public Mechanics.Element Element { get { return element.Value; } }
    public bool hasElement { get { return HasComponent(GameComponentsLookup.Element); } }

    /// <summary>
    /// The slot must be empty. ReplaceElement is the call for switching an entity from one element
    /// to another.
    /// </summary>
    public GameEntity AddElement(Mechanics.Element newValue) {
        var index = GameComponentsLookup.Element;
        var component = (Gameplay.Combat.Attacks.ElementComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ElementComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceElement(Mechanics.Element newValue) {
        var index = GameComponentsLookup.Element;
        var component = (Gameplay.Combat.Attacks.ElementComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ElementComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveElement() {
        RemoveComponent(GameComponentsLookup.Element);
        return this;
    }

    /// <summary>
    /// Marker for ElementSpiderBoss, following the same guarded add and remove steps as the other
    /// flags.
    /// </summary>
    public bool isElementSpiderBoss {
        get { return HasComponent(GameComponentsLookup.ElementSpiderBoss); }
        set {
            if (value != isElementSpiderBoss) {
                var index = GameComponentsLookup.ElementSpiderBoss;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : elementSpiderBossComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for EndCasting. Writing true on an entity that already has it is a no-op, not an
    /// error.
    /// </summary>
    public bool isEndCasting {
        get { return HasComponent(GameComponentsLookup.EndCasting); }
        set {
            if (value != isEndCasting) {
                var index = GameComponentsLookup.EndCasting;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : endCastingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for EnemyPack, with enemyPackComponent used when this index's pool is empty.
    /// </summary>
    public bool isEnemyPack {
        get { return HasComponent(GameComponentsLookup.EnemyPack); }
        set {
            if (value != isEnemyPack) {
                var index = GameComponentsLookup.EnemyPack;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : enemyPackComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Five phase markers follow, each its own component. Nothing here stops several being set at
    /// once, and setting a later phase does not clear an earlier one.
    /// </summary>
    public bool isEnteredFifthPhase {
        get { return HasComponent(GameComponentsLookup.EnteredFifthPhase); }
        set {
            if (value != isEnteredFifthPhase) {
                var index = GameComponentsLookup.EnteredFifthPhase;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : enteredFifthPhaseComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for the first phase. Its presence says nothing about the other phase markers.
    /// </summary>
    public bool isEnteredFirstPhase {
        get { return HasComponent(GameComponentsLookup.EnteredFirstPhase); }
        set {
            if (value != isEnteredFirstPhase) {
                var index = GameComponentsLookup.EnteredFirstPhase;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : enteredFirstPhaseComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for the fourth phase, toggled with the same guard and pool steps as the others.
    /// </summary>
    public bool isEnteredFourthPhase {
        get { return HasComponent(GameComponentsLookup.EnteredFourthPhase); }
        set {
            if (value != isEnteredFourthPhase) {
                var index = GameComponentsLookup.EnteredFourthPhase;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : enteredFourthPhaseComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for the second phase. Clearing it leaves any other phase markers in place.
    /// </summary>
    public bool isEnteredSecondPhase {
        get { return HasComponent(GameComponentsLookup.EnteredSecondPhase); }
        set {
            if (value != isEnteredSecondPhase) {
                var index = GameComponentsLookup.EnteredSecondPhase;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : enteredSecondPhaseComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Marker for the third phase, with enteredThirdPhaseComponent as the fallback instance.
    /// </summary>
    public bool isEnteredThirdPhase {
        get { return HasComponent(GameComponentsLookup.EnteredThirdPhase); }
        set {
            if (value != isEnteredThirdPhase) {
                var index = GameComponentsLookup.EnteredThirdPhase;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : enteredThirdPhaseComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Like effectLink, this component keeps its int in Id and has no shortcut property, so read
    /// entityLink.Id after checking hasEntityLink.
    /// </summary>
    public Gameplay.Components.EntityLink entityLink { get { return (Gameplay.Components.EntityLink)GetComponent(GameComponentsLookup.EntityLink); } }
    public bool hasEntityLink { get { return HasComponent(GameComponentsLookup.EntityLink); } }

    /// <summary>
    /// Stores newId as given. Whether it refers to a live entity is not checked here.
    /// </summary>
    public GameEntity AddEntityLink(int newId) {
        var index = GameComponentsLookup.EntityLink;
        var component = (Gameplay.Components.EntityLink)CreateComponent(index, typeof(Gameplay.Components.EntityLink));
        component.Id = newId;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Re-points the link to a different id, adding the component if the entity had none.
    /// </summary>
    public GameEntity ReplaceEntityLink(int newId) {
        var index = GameComponentsLookup.EntityLink;
        var component = (Gameplay.Components.EntityLink)CreateComponent(index, typeof(Gameplay.Components.EntityLink));
        component.Id = newId;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveEntityLink() {
        RemoveComponent(GameComponentsLookup.EntityLink);
        return this;
    }

    /// <summary>
    /// Marker for ExchangingDelays. Setting it to its current value does nothing.
    /// </summary>
    public bool isExchangingDelays {
        get { return HasComponent(GameComponentsLookup.ExchangingDelays); }
        set {
            if (value != isExchangingDelays) {
                var index = GameComponentsLookup.ExchangingDelays;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : exchangingDelaysComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public Gameplay.Bosses.Midgets.FailedLastHits failedLastHits { get { return (Gameplay.Bosses.Midgets.FailedLastHits)GetComponent(GameComponentsLookup.FailedLastHits); } }
    /// <summary>
    /// Counting up takes a read and a replace: with FailedLastHits at 2,
    /// ReplaceFailedLastHits(FailedLastHits + 1) stores 3. Calling AddFailedLastHits again instead
    /// would hit the occupied slot.
    /// </summary>
    public int FailedLastHits { get { return failedLastHits.Value; } }
    public bool hasFailedLastHits { get { return HasComponent(GameComponentsLookup.FailedLastHits); } }

    /// <summary>
    /// Sets the starting count. Every later change goes through ReplaceFailedLastHits.
    /// </summary>
    public GameEntity AddFailedLastHits(int newValue) {
        var index = GameComponentsLookup.FailedLastHits;
        var component = (Gameplay.Bosses.Midgets.FailedLastHits)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.FailedLastHits));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceFailedLastHits(int newValue) {
        var index = GameComponentsLookup.FailedLastHits;
        var component = (Gameplay.Bosses.Midgets.FailedLastHits)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.FailedLastHits));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveFailedLastHits() {
        RemoveComponent(GameComponentsLookup.FailedLastHits);
        return this;
    }

    public Gameplay.Bosses.FifthPhaseHpCondition fifthPhaseHpCondition { get { return (Gameplay.Bosses.FifthPhaseHpCondition)GetComponent(GameComponentsLookup.FifthPhaseHpCondition); } }
    /// <summary>
    /// Returns the HpPhaseCondition carried by the FifthPhaseHpCondition component. The wrapper and
    /// its payload have different types, so cast nothing further.
    /// </summary>
    public Gameplay.Bosses.PhaseConditions.HpPhaseCondition FifthPhaseHpCondition { get { return fifthPhaseHpCondition.Value; } }
    public bool hasFifthPhaseHpCondition { get { return HasComponent(GameComponentsLookup.FifthPhaseHpCondition); } }

    /// <summary>
    /// Attaches the condition object by reference. The slot must be empty for the add to succeed.
    /// </summary>
    public GameEntity AddFifthPhaseHpCondition(Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
        var index = GameComponentsLookup.FifthPhaseHpCondition;
        var component = (Gameplay.Bosses.FifthPhaseHpCondition)CreateComponent(index, typeof(Gameplay.Bosses.FifthPhaseHpCondition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swaps in a different HpPhaseCondition, or adds one if absent, and notifies listeners of the
    /// change.
    /// </summary>
    public GameEntity ReplaceFifthPhaseHpCondition(Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
        var index = GameComponentsLookup.FifthPhaseHpCondition;
        var component = (Gameplay.Bosses.FifthPhaseHpCondition)CreateComponent(index, typeof(Gameplay.Bosses.FifthPhaseHpCondition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches the condition. It does not touch isEnteredFifthPhase, which is a separate
    /// component.
    /// </summary>
    public GameEntity RemoveFifthPhaseHpCondition() {
        RemoveComponent(GameComponentsLookup.FifthPhaseHpCondition);
        return this;
    }
}
