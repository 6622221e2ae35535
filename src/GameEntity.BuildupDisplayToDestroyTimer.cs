/*
 * Typed GameEntity accessors on top of Entitas' index-based component API for the components
 * listed below. Components with a Value get a typed getter, a has-check, and Add/Replace/Remove
 * methods. These methods take an instance from CreateComponent, write Value, then pass it to
 * AddComponent or ReplaceComponent, and they return the entity so calls can be chained. Data-less
 * flag components instead get a bool property whose setter adds or removes the component. All
 * calls resolve components by their GameComponentsLookup index, so those indices must match the
 * component types cast here.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.UI;
using CodeBase.Data.Knowledge;
using CodeBase.View.UI.BuildupEffects;
using Entitas;
using Gameplay.Components;
using Gameplay.Spellcast;
using UnityEngine;

public sealed partial class GameEntity
{
    /// <summary>
    /// Attaches the BuildupEffectsController; AddComponent throws if the entity already has a
    /// BuildupDisplay, so use ReplaceBuildupDisplay when that is possible.
    /// </summary>
    public GameEntity AddBuildupDisplay(BuildupEffectsController newValue)
    {
        int index = GameComponentsLookup.BuildupDisplay;
        // CreateComponent pops a previously removed BuildupDisplay from this index's pool when one
        // exists, otherwise it constructs a new one; Value is overwritten here, so a recycled
        // instance never carries its old controller in.
        BuildupDisplay component = (BuildupDisplay)CreateComponent(index, typeof(BuildupDisplay));
            component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// ReplaceComponent adds the component when it is absent and otherwise swaps it, returning the
    /// old instance to the pool and raising a replaced event, so this works whether or not a
    /// display was set before.
    /// </summary>
    public GameEntity ReplaceBuildupDisplay(BuildupEffectsController newValue)
    {
        int index = GameComponentsLookup.BuildupDisplay;
        BuildupDisplay component = (BuildupDisplay)CreateComponent(index, typeof(BuildupDisplay));
            component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Entitas throws if the component is missing, so check for BuildupDisplay before removing; the
    /// controller object itself is only detached, not destroyed.
    /// </summary>
    public GameEntity RemoveBuildupDisplay()
    {
        RemoveComponent(GameComponentsLookup.BuildupDisplay);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Presence of the CameraShake component is the flag; reading it is a HasComponent check, and
    /// assigning it adds or removes the component.
    /// </summary>
    public bool isCameraShake {
        get { return HasComponent(GameComponentsLookup.CameraShake); }
        set {
            // The early comparison makes repeated assignment a no-op: setting true twice would
            // otherwise call AddComponent on a present component and throw, and setting false
            // twice would remove an absent one.
            if (value != isCameraShake) {
                var index = GameComponentsLookup.CameraShake;
                if (value) {
                    // A pooled instance is reused when the pool has any, e.g. with two pooled it
                    // pops one and leaves one; otherwise the shared cameraShakeComponent instance
                    // is attached, which works because the flag holds no data.
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : cameraShakeComponent;
                    AddComponent(index, component);
                }
                else {
                    // Removal hands the instance back to the pool, which is where the Pop above
                    // finds it next time.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Same flag pattern as isCameraShake: setting true adds Cast from the pool or the shared
    /// castComponent, setting false removes it, and equal assignments do nothing.
    /// </summary>
    public bool isCast {
        get { return HasComponent(GameComponentsLookup.Cast); }
        set {
            if (value != isCast) {
                var index = GameComponentsLookup.Cast;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : castComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of the CastDuration component; CastDuration below dereferences it, so read it
    /// only after hasCastDuration is true.
    /// </summary>
    public CastDuration castDuration { get { return (CastDuration)GetComponent(GameComponentsLookup.CastDuration); } }
    public float CastDuration { get { return castDuration.Value; } }
    public bool hasCastDuration { get { return HasComponent(GameComponentsLookup.CastDuration); } }

    /// <summary>
    /// AddComponent throws on an entity that already has CastDuration; for an entity that may
    /// already carry one, call ReplaceCastDuration instead.
    /// </summary>
    public GameEntity AddCastDuration(float newValue) {
        var index = GameComponentsLookup.CastDuration;
        var component = (CastDuration)CreateComponent(index, typeof(CastDuration));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Works with or without an existing component; e.g. replacing 2.0 with 1.5 recycles the 2.0
    /// instance and the entity then reports CastDuration 1.5.
    /// </summary>
    public GameEntity ReplaceCastDuration(float newValue) {
        var index = GameComponentsLookup.CastDuration;
        var component = (CastDuration)CreateComponent(index, typeof(CastDuration));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCastDuration() {
        RemoveComponent(GameComponentsLookup.CastDuration);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// The type is written fully qualified because the CastIndex int property on the next line uses
    /// the same name as the component class.
    /// </summary>
    public Gameplay.Bosses.Common.CastIndex castIndex { get { return (Gameplay.Bosses.Common.CastIndex)GetComponent(GameComponentsLookup.CastIndex); } }
    public int CastIndex { get { return castIndex.Value; } }
    public bool hasCastIndex { get { return HasComponent(GameComponentsLookup.CastIndex); } }

    /// <summary>
    /// Stores the int as is; no range is checked here, so any limits on the index are up to the
    /// callers that read CastIndex.
    /// </summary>
    public GameEntity AddCastIndex(int newValue) {
        var index = GameComponentsLookup.CastIndex;
        var component = (Gameplay.Bosses.Common.CastIndex)CreateComponent(index, typeof(Gameplay.Bosses.Common.CastIndex));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// ReplaceCastIndex(3) on an entity holding 2 leaves CastIndex 3 and pushes the old instance to
    /// the pool; on an entity without the component it simply adds it.
    /// </summary>
    public GameEntity ReplaceCastIndex(int newValue) {
        var index = GameComponentsLookup.CastIndex;
        var component = (Gameplay.Bosses.Common.CastIndex)CreateComponent(index, typeof(Gameplay.Bosses.Common.CastIndex));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCastIndex() {
        RemoveComponent(GameComponentsLookup.CastIndex);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of CastLeft; the float getter below dereferences it, so guard reads with
    /// hasCastLeft.
    /// </summary>
    public CastLeft castLeft { get { return (CastLeft)GetComponent(GameComponentsLookup.CastLeft); } }
    public float CastLeft { get { return castLeft.Value; } }
    public bool hasCastLeft { get { return HasComponent(GameComponentsLookup.CastLeft); } }

    /// <summary>
    /// Entitas fires its component-added event after Value is written, so listeners see the new
    /// float, not a pooled leftover.
    /// </summary>
    public GameEntity AddCastLeft(float newValue) {
        var index = GameComponentsLookup.CastLeft;
        var component = (CastLeft)CreateComponent(index, typeof(CastLeft));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Repeated per-update writes should go through this method, since AddCastLeft would throw once
    /// the component exists.
    /// </summary>
    public GameEntity ReplaceCastLeft(float newValue) {
        var index = GameComponentsLookup.CastLeft;
        var component = (CastLeft)CreateComponent(index, typeof(CastLeft));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCastLeft() {
        RemoveComponent(GameComponentsLookup.CastLeft);
        return this;
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag backed by the Casting component; the equality guard keeps redundant sets from throwing,
    /// and true reuses a pooled instance or the shared castingComponent.
    /// </summary>
    public bool isCasting {
        get { return HasComponent(GameComponentsLookup.Casting); }
        set {
            if (value != isCasting) {
                var index = GameComponentsLookup.Casting;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : castingComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// The lowercase accessor returns the ChoicesComponent wrapper while Choices returns its Value;
    /// check hasChoices before reading either.
    /// </summary>
    public Gameplay.Components.ChoicesComponent choices { get { return (Gameplay.Components.ChoicesComponent)GetComponent(GameComponentsLookup.Choices); } }
    public Choices Choices { get { return choices.Value; } }
    public bool hasChoices { get { return HasComponent(GameComponentsLookup.Choices); } }

    /// <summary>
    /// The Choices value is assigned as given; whether later changes to it are visible depends on
    /// the Choices type, and such changes raise no Entitas event.
    /// </summary>
    public GameEntity AddChoices(Choices newValue) {
        var index = GameComponentsLookup.Choices;
        var component = (Gameplay.Components.ChoicesComponent)CreateComponent(index, typeof(Gameplay.Components.ChoicesComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replacing raises the replaced event even when the new Choices equals the old one, because
    /// Entitas does not compare values.
    /// </summary>
    public GameEntity ReplaceChoices(Choices newValue) {
        var index = GameComponentsLookup.Choices;
        var component = (Gameplay.Components.ChoicesComponent)CreateComponent(index, typeof(Gameplay.Components.ChoicesComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveChoices() {
        RemoveComponent(GameComponentsLookup.Choices);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Same flag pattern: assigning a different value adds or removes CleaningBossUp, and assigning
    /// the current value has no effect.
    /// </summary>
    public bool isCleaningBossUp {
        get { return HasComponent(GameComponentsLookup.CleaningBossUp); }
        set {
            if (value != isCleaningBossUp) {
                var index = GameComponentsLookup.CleaningBossUp;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : cleaningBossUpComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Same flag pattern for CombatCursorHidden; true takes a pooled instance or the shared
    /// combatCursorHiddenComponent.
    /// </summary>
    public bool isCombatCursorHidden {
        get { return HasComponent(GameComponentsLookup.CombatCursorHidden); }
        set {
            if (value != isCombatCursorHidden) {
                var index = GameComponentsLookup.CombatCursorHidden;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : combatCursorHiddenComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Conductor returns the stored EnemyConductor reference, so callers act on that shared object
    /// rather than a copy; guard with hasConductor.
    /// </summary>
    public Gameplay.Components.Conductor conductor { get { return (Gameplay.Components.Conductor)GetComponent(GameComponentsLookup.Conductor); } }
    public EnemyConductor Conductor { get { return conductor.Value; } }
    public bool hasConductor { get { return HasComponent(GameComponentsLookup.Conductor); } }

    /// <summary>
    /// Only the reference is attached; removing or replacing the component later does not touch the
    /// EnemyConductor object itself.
    /// </summary>
    public GameEntity AddConductor(EnemyConductor newValue) {
        var index = GameComponentsLookup.Conductor;
        var component = (Gameplay.Components.Conductor)CreateComponent(index, typeof(Gameplay.Components.Conductor));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceConductor(EnemyConductor newValue) {
        var index = GameComponentsLookup.Conductor;
        var component = (Gameplay.Components.Conductor)CreateComponent(index, typeof(Gameplay.Components.Conductor));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveConductor() {
        RemoveComponent(GameComponentsLookup.Conductor);
        return this;
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Same flag pattern for ConductorEvent: toggling adds or removes the component, equal
    /// assignments are ignored.
    /// </summary>
    public bool isConductorEvent {
        get { return HasComponent(GameComponentsLookup.ConductorEvent); }
        set {
            if (value != isConductorEvent) {
                var index = GameComponentsLookup.ConductorEvent;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : conductorEventComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Contacts returns the stored HashSet itself, so Add or Remove on it changes the component's
    /// contents in place without raising any Entitas event.
    /// </summary>
    public Gameplay.Combat.Attacks.Contacts contacts { get { return (Gameplay.Combat.Attacks.Contacts)GetComponent(GameComponentsLookup.Contacts); } }
    public HashSet<int> Contacts { get { return contacts.Value; } }
    public bool hasContacts { get { return HasComponent(GameComponentsLookup.Contacts); } }

    /// <summary>
    /// The set passed in is stored by reference, not cloned; a caller that keeps using its own set
    /// is editing the one on the entity.
    /// </summary>
    public GameEntity AddContacts(HashSet<int> newValue) {
        var index = GameComponentsLookup.Contacts;
        var component = (Gameplay.Combat.Attacks.Contacts)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Contacts));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Passing the same set instance again still counts as a replace and fires the replaced event,
    /// which is one way to signal in-place edits to listeners.
    /// </summary>
    public GameEntity ReplaceContacts(HashSet<int> newValue) {
        var index = GameComponentsLookup.Contacts;
        var component = (Gameplay.Combat.Attacks.Contacts)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Contacts));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveContacts() {
        RemoveComponent(GameComponentsLookup.Contacts);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of the Cooldown component; the float getter needs hasCooldown to be true.
    /// </summary>
    public Common.Timers.Cooldowns.Cooldown cooldown { get { return (Common.Timers.Cooldowns.Cooldown)GetComponent(GameComponentsLookup.Cooldown); } }
    public float Cooldown { get { return cooldown.Value; } }
    public bool hasCooldown { get { return HasComponent(GameComponentsLookup.Cooldown); } }

    /// <summary>
    /// Example chain on a fresh entity: AddCooldown(0f).AddCooldownDuration(2f) adds both because
    /// each call returns the same entity.
    /// </summary>
    public GameEntity AddCooldown(float newValue) {
        var index = GameComponentsLookup.Cooldown;
        var component = (Common.Timers.Cooldowns.Cooldown)CreateComponent(index, typeof(Common.Timers.Cooldowns.Cooldown));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Safe to call whether or not Cooldown exists, because ReplaceComponent adds the component
    /// when it is missing.
    /// </summary>
    public GameEntity ReplaceCooldown(float newValue) {
        var index = GameComponentsLookup.Cooldown;
        var component = (Common.Timers.Cooldowns.Cooldown)CreateComponent(index, typeof(Common.Timers.Cooldowns.Cooldown));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCooldown() {
        RemoveComponent(GameComponentsLookup.Cooldown);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of CooldownDuration; guard the float read with hasCooldownDuration.
    /// </summary>
    public Common.Timers.Cooldowns.CooldownDuration cooldownDuration { get { return (Common.Timers.Cooldowns.CooldownDuration)GetComponent(GameComponentsLookup.CooldownDuration); } }
    public float CooldownDuration { get { return cooldownDuration.Value; } }
    public bool hasCooldownDuration { get { return HasComponent(GameComponentsLookup.CooldownDuration); } }

    public GameEntity AddCooldownDuration(float newValue) {
        var index = GameComponentsLookup.CooldownDuration;
        var component = (Common.Timers.Cooldowns.CooldownDuration)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownDuration));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replacing recycles the previous CooldownDuration instance into the pool for later
    /// CreateComponent calls.
    /// </summary>
    public GameEntity ReplaceCooldownDuration(float newValue) {
        var index = GameComponentsLookup.CooldownDuration;
        var component = (Common.Timers.Cooldowns.CooldownDuration)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownDuration));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCooldownDuration() {
        RemoveComponent(GameComponentsLookup.CooldownDuration);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of CooldownLeft; read the float only when hasCooldownLeft is true.
    /// </summary>
    public Common.Timers.Cooldowns.CooldownLeft cooldownLeft { get { return (Common.Timers.Cooldowns.CooldownLeft)GetComponent(GameComponentsLookup.CooldownLeft); } }
    public float CooldownLeft { get { return cooldownLeft.Value; } }
    public bool hasCooldownLeft { get { return HasComponent(GameComponentsLookup.CooldownLeft); } }

    public GameEntity AddCooldownLeft(float newValue) {
        var index = GameComponentsLookup.CooldownLeft;
        var component = (Common.Timers.Cooldowns.CooldownLeft)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownLeft));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// E.g. ReplaceCooldownLeft(0.25f) over 1.0 leaves CooldownLeft 0.25 and raises one replaced
    /// event; repeated updates should use this rather than AddCooldownLeft.
    /// </summary>
    public GameEntity ReplaceCooldownLeft(float newValue) {
        var index = GameComponentsLookup.CooldownLeft;
        var component = (Common.Timers.Cooldowns.CooldownLeft)CreateComponent(index, typeof(Common.Timers.Cooldowns.CooldownLeft));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCooldownLeft() {
        RemoveComponent(GameComponentsLookup.CooldownLeft);
        return this;
    }
}

public sealed partial class GameEntity
{
    /// <summary>
    /// Flag for CooldownUp; since that component class carries an Event attribute, adding it
    /// through this setter is what triggers its generated listeners.
    /// </summary>
    public bool isCooldownUp {
        get { return HasComponent(GameComponentsLookup.CooldownUp); }
        set {
            if (value != isCooldownUp) {
                var index = GameComponentsLookup.CooldownUp;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : cooldownUpComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Cursor returns whatever ICursor implementation was stored; check hasCursor first.
    /// </summary>
    public Gameplay.Components.Cursor cursor { get { return (Gameplay.Components.Cursor)GetComponent(GameComponentsLookup.Cursor); } }
    public ICursor Cursor { get { return cursor.Value; } }
    public bool hasCursor { get { return HasComponent(GameComponentsLookup.Cursor); } }

    /// <summary>
    /// Any ICursor implementation is accepted and stored by reference.
    /// </summary>
    public GameEntity AddCursor(ICursor newValue) {
        var index = GameComponentsLookup.Cursor;
        var component = (Gameplay.Components.Cursor)CreateComponent(index, typeof(Gameplay.Components.Cursor));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceCursor(ICursor newValue) {
        var index = GameComponentsLookup.Cursor;
        var component = (Gameplay.Components.Cursor)CreateComponent(index, typeof(Gameplay.Components.Cursor));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveCursor() {
        RemoveComponent(GameComponentsLookup.Cursor);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of DamageAfterReductions; the float getter needs hasDamageAfterReductions.
    /// </summary>
    public Gameplay.Combat.Attacks.DamageAfterReductions damageAfterReductions { get { return (Gameplay.Combat.Attacks.DamageAfterReductions)GetComponent(GameComponentsLookup.DamageAfterReductions); } }
    public float DamageAfterReductions { get { return damageAfterReductions.Value; } }
    public bool hasDamageAfterReductions { get { return HasComponent(GameComponentsLookup.DamageAfterReductions); } }

    public GameEntity AddDamageAfterReductions(float newValue) {
        var index = GameComponentsLookup.DamageAfterReductions;
        var component = (Gameplay.Combat.Attacks.DamageAfterReductions)CreateComponent(index, typeof(Gameplay.Combat.Attacks.DamageAfterReductions));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Overwrites the stored float; nothing here checks sign or range, so a negative value is kept
    /// as given.
    /// </summary>
    public GameEntity ReplaceDamageAfterReductions(float newValue) {
        var index = GameComponentsLookup.DamageAfterReductions;
        var component = (Gameplay.Combat.Attacks.DamageAfterReductions)CreateComponent(index, typeof(Gameplay.Combat.Attacks.DamageAfterReductions));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDamageAfterReductions() {
        RemoveComponent(GameComponentsLookup.DamageAfterReductions);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of Damage; guard the float read with hasDamage.
    /// </summary>
    public Gameplay.Components.Damage damage { get { return (Gameplay.Components.Damage)GetComponent(GameComponentsLookup.Damage); } }
    public float Damage { get { return damage.Value; } }
    public bool hasDamage { get { return HasComponent(GameComponentsLookup.Damage); } }

    /// <summary>
    /// Adds the float as given; AddComponent throws if Damage is already present.
    /// </summary>
    public GameEntity AddDamage(float newValue) {
        var index = GameComponentsLookup.Damage;
        var component = (Gameplay.Components.Damage)CreateComponent(index, typeof(Gameplay.Components.Damage));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDamage(float newValue) {
        var index = GameComponentsLookup.Damage;
        var component = (Gameplay.Components.Damage)CreateComponent(index, typeof(Gameplay.Components.Damage));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDamage() {
        RemoveComponent(GameComponentsLookup.Damage);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of DamageDealt; read it after hasDamageDealt.
    /// </summary>
    public Gameplay.EffectProcessing.Affection.DamageDealt damageDealt { get { return (Gameplay.EffectProcessing.Affection.DamageDealt)GetComponent(GameComponentsLookup.DamageDealt); } }
    public float DamageDealt { get { return damageDealt.Value; } }
    public bool hasDamageDealt { get { return HasComponent(GameComponentsLookup.DamageDealt); } }

    public GameEntity AddDamageDealt(float newValue) {
        var index = GameComponentsLookup.DamageDealt;
        var component = (Gameplay.EffectProcessing.Affection.DamageDealt)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.DamageDealt));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replace adds when absent, so one call both creates and updates the DamageDealt value.
    /// </summary>
    public GameEntity ReplaceDamageDealt(float newValue) {
        var index = GameComponentsLookup.DamageDealt;
        var component = (Gameplay.EffectProcessing.Affection.DamageDealt)CreateComponent(index, typeof(Gameplay.EffectProcessing.Affection.DamageDealt));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDamageDealt() {
        RemoveComponent(GameComponentsLookup.DamageDealt);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Flag for DamageGuaranteed with the usual guard against redundant add or remove.
    /// </summary>
    public bool isDamageGuaranteed {
        get { return HasComponent(GameComponentsLookup.DamageGuaranteed); }
        set {
            if (value != isDamageGuaranteed) {
                var index = GameComponentsLookup.DamageGuaranteed;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : damageGuaranteedComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Vector2 is a struct, so the getter returns a copy; changing its x or y does not change the
    /// component, use ReplaceDefencePivotScreenPosition instead.
    /// </summary>
    public Gameplay.Components.DefencePivotScreenPosition defencePivotScreenPosition { get { return (Gameplay.Components.DefencePivotScreenPosition)GetComponent(GameComponentsLookup.DefencePivotScreenPosition); } }
    public Vector2 DefencePivotScreenPosition { get { return defencePivotScreenPosition.Value; } }
    public bool hasDefencePivotScreenPosition { get { return HasComponent(GameComponentsLookup.DefencePivotScreenPosition); } }

    /// <summary>
    /// The vector is copied into the component on assignment.
    /// </summary>
    public GameEntity AddDefencePivotScreenPosition(Vector2 newValue) {
        var index = GameComponentsLookup.DefencePivotScreenPosition;
        var component = (Gameplay.Components.DefencePivotScreenPosition)CreateComponent(index, typeof(Gameplay.Components.DefencePivotScreenPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDefencePivotScreenPosition(Vector2 newValue) {
        var index = GameComponentsLookup.DefencePivotScreenPosition;
        var component = (Gameplay.Components.DefencePivotScreenPosition)CreateComponent(index, typeof(Gameplay.Components.DefencePivotScreenPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDefencePivotScreenPosition() {
        RemoveComponent(GameComponentsLookup.DefencePivotScreenPosition);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Returns the Transform reference itself, so moving it moves the scene object; the component
    /// does not track the Transform's position.
    /// </summary>
    public Gameplay.Components.DefencePivotTransform defencePivotTransform { get { return (Gameplay.Components.DefencePivotTransform)GetComponent(GameComponentsLookup.DefencePivotTransform); } }
    public UnityEngine.Transform DefencePivotTransform { get { return defencePivotTransform.Value; } }
    public bool hasDefencePivotTransform { get { return HasComponent(GameComponentsLookup.DefencePivotTransform); } }

    /// <summary>
    /// Only the reference is stored; the component does not keep the Transform alive in the scene.
    /// </summary>
    public GameEntity AddDefencePivotTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.DefencePivotTransform;
        var component = (Gameplay.Components.DefencePivotTransform)CreateComponent(index, typeof(Gameplay.Components.DefencePivotTransform));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDefencePivotTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.DefencePivotTransform;
        var component = (Gameplay.Components.DefencePivotTransform)CreateComponent(index, typeof(Gameplay.Components.DefencePivotTransform));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDefencePivotTransform() {
        RemoveComponent(GameComponentsLookup.DefencePivotTransform);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Flag for DefendingFromTarget; assigning the current value does nothing.
    /// </summary>
    public bool isDefendingFromTarget {
        get { return HasComponent(GameComponentsLookup.DefendingFromTarget); }
        set {
            if (value != isDefendingFromTarget) {
                var index = GameComponentsLookup.DefendingFromTarget;
                if (value) {
                    var componentPool = GetComponentPool(index); var component = componentPool.Count > 0 ? componentPool.Pop() : defendingFromTargetComponent;
                    AddComponent(index, component);
                }
                else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of the Delay component; read the float only when hasDelay is true.
    /// </summary>
    public Common.Timers.Delays.DelayComponent delay { get { return (Common.Timers.Delays.DelayComponent)GetComponent(GameComponentsLookup.Delay); } }
    public float Delay { get { return delay.Value; } }
    public bool hasDelay { get { return HasComponent(GameComponentsLookup.Delay); } }

    public GameEntity AddDelay(float newValue) {
        var index = GameComponentsLookup.Delay;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Adds or swaps the Delay float; with an existing component the old instance goes back to the
    /// pool.
    /// </summary>
    public GameEntity ReplaceDelay(float newValue) {
        var index = GameComponentsLookup.Delay;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDelay() {
        RemoveComponent(GameComponentsLookup.Delay);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of DelayDuration; guard with hasDelayDuration.
    /// </summary>
    public Common.Timers.Delays.DelayDurationComponent delayDuration { get { return (Common.Timers.Delays.DelayDurationComponent)GetComponent(GameComponentsLookup.DelayDuration); } }
    public float DelayDuration { get { return delayDuration.Value; } }
    public bool hasDelayDuration { get { return HasComponent(GameComponentsLookup.DelayDuration); } }

    public GameEntity AddDelayDuration(float newValue) {
        var index = GameComponentsLookup.DelayDuration;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceDelayDuration(float newValue) {
        var index = GameComponentsLookup.DelayDuration;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDelayDuration() {
        RemoveComponent(GameComponentsLookup.DelayDuration);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// DelayedAction returns the stored delegate; invoking it runs whatever the caller captured
    /// when adding it.
    /// </summary>
    public Common.Timers.Delays.DelayedAction delayedAction { get { return (Common.Timers.Delays.DelayedAction)GetComponent(GameComponentsLookup.DelayedAction); } }
    public System.Action DelayedAction { get { return delayedAction.Value; } }
    public bool hasDelayedAction { get { return HasComponent(GameComponentsLookup.DelayedAction); } }

    /// <summary>
    /// The delegate is stored as given; a null Action is not rejected here.
    /// </summary>
    public GameEntity AddDelayedAction(System.Action newValue) {
        var index = GameComponentsLookup.DelayedAction;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Swapping the delegate replaces the whole component, so closures held by the previous Action
    /// are released with it.
    /// </summary>
    public GameEntity ReplaceDelayedAction(System.Action newValue) {
        var index = GameComponentsLookup.DelayedAction;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveDelayedAction() {
        RemoveComponent(GameComponentsLookup.DelayedAction);
        return this;
    }
}

public sealed partial class GameEntity {
    /// <summary>
    /// Typed view of DestroyTimer; the float getter needs hasDestroyTimer.
    /// </summary>
    public Common.Timers.DestroyTimer.DestroyTimer destroyTimer { get { return (Common.Timers.DestroyTimer.DestroyTimer)GetComponent(GameComponentsLookup.DestroyTimer); } }
    public float DestroyTimer { get { return destroyTimer.Value; } }
    public bool hasDestroyTimer { get { return HasComponent(GameComponentsLookup.DestroyTimer); } }

    /// <summary>
    /// Throws if a DestroyTimer is already present, so add it once per entity.
    /// </summary>
    public GameEntity AddDestroyTimer(float newValue) {
        var index = GameComponentsLookup.DestroyTimer;
        var component = (Common.Timers.DestroyTimer.DestroyTimer)CreateComponent(index, typeof(Common.Timers.DestroyTimer.DestroyTimer));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }
}
