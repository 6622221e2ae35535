#pragma warning disable 1591

public sealed partial class GameEntity : Common.ToStrings.Abstract.INamedEntity {

    /// <summary>
    /// Builds a fresh component for index 162 through CreateComponent, fills its Value, then hands
    /// it to ReplaceComponent. Value is set before the handover, so the component passed in already
    /// holds the watcher. Returning this lets calls chain, as in
    /// entity.ReplaceOverheatWatcher(w).RemovePeriod().
    /// </summary>
    public GameEntity ReplaceOverheatWatcher(View.UI.QuickBar.IOverheatWatcher newValue) {
        var index = 162;
        // The cast must name the same type that is passed to typeof, because CreateComponent is
        // asked for exactly that type at this index and the result is then used as that type.
        var component = (Gameplay.Components.OverheatWatcher)CreateComponent(index, typeof(Gameplay.Components.OverheatWatcher));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removes by index 162, the same number the replace path writes to. If either number changed
    /// on its own, these two methods would act on different components.
    /// </summary>
    public GameEntity RemoveOverheatWatcher() {
        RemoveComponent(162);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag with no payload. The getter is only a presence check on index 39. The setter turns true
    /// or false into adding or removing the marker component at that index.
    /// </summary>
    public bool isPaperDragonBoss {
        get { return HasComponent(39); }
        set {
            // Assigning the value it already has does nothing. For example, setting true while
            // index 39 is present skips the whole block, so no second add is tried; setting false
            // while it is absent skips the remove.
            if (value != isPaperDragonBoss) {
                var index = 39;
                if (value) {
                    // When the pool for index 39 holds an instance, that instance is popped and
                    // reused. With Count 0, the paperDragonBossComponent field's instance is added
                    // instead.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : paperDragonBossComponent;

                    AddComponent(index, component);
                } else {
                    // Clearing the flag only removes whatever sits at index 39. What becomes of
                    // the removed instance is left to RemoveComponent.
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Same flag pattern at index 40. The getter and the setter must name the same index, or
    /// reading the flag right after setting it would report the wrong state.
    /// </summary>
    public bool isPaperDragonEye {
        get { return HasComponent(40); }
        set {
            // The guard compares against the live getter, so the test and the add or remove both
            // depend on index 40 matching.
            if (value != isPaperDragonEye) {
                var index = 40;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : paperDragonEyeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Same flag pattern at index 41. The index is repeated in the getter and in the setter's
    /// local, and the two must stay equal.
    /// </summary>
    public bool isPaperDragonWound {
        get { return HasComponent(41); }
        set {
            if (value != isPaperDragonWound) {
                var index = 41;
                // Example: isPaperDragonWound goes from false to true while its pool is empty.
                // Count is 0, so paperDragonWoundComponent is added at 41, and the getter then
                // returns true.
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : paperDragonWoundComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Indices do not follow name order. This flag sits at 89, next to isParrying at 90 and
    /// ParrySpamFactor at 91, so a block's number cannot be inferred from its neighbours.
    /// </summary>
    public bool isParryAttributes {
        get { return HasComponent(89); }
        set {
            if (value != isParryAttributes) {
                var index = 89;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : parryAttributesComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 26. Setting it to false twice in a row reaches RemoveComponent only once,
    /// because the second call finds the getter already false.
    /// </summary>
    public bool isParryHintActive {
        get { return HasComponent(26); }
        set {
            if (value != isParryHintActive) {
                var index = 26;
                if (value) {
                    // Popping from the pool takes the instance out of it, so an instance held by
                    // the entity is not also sitting in the pool for the next caller.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : parryHintActiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// The component getter casts whatever GetComponent(91) returns to ParrySpamFactor. The float
    /// getter below reads through it with no presence check of its own, so hasParrySpamFactor is
    /// the test to make before reading.
    /// </summary>
    public Gameplay.Combat.Parry.ParrySpamFactor parrySpamFactor { get { return (Gameplay.Combat.Parry.ParrySpamFactor)GetComponent(91); } }
    public float ParrySpamFactor { get { return parrySpamFactor.Value; } }
    public bool hasParrySpamFactor { get { return HasComponent(91); } }

    /// <summary>
    /// Add and Replace build the component the same way and differ only in whether AddComponent or
    /// ReplaceComponent receives it. Example: AddParrySpamFactor(0.5f) stores a component whose
    /// Value is 0.5, and ParrySpamFactor then reads 0.5.
    /// </summary>
    public GameEntity AddParrySpamFactor(float newValue) {
        var index = 91;
        var component = (Gameplay.Combat.Parry.ParrySpamFactor)CreateComponent(index, typeof(Gameplay.Combat.Parry.ParrySpamFactor));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Each call asks CreateComponent for a component rather than editing the one already held. The
    /// entity's existing component object is handed over to ReplaceComponent together with the new
    /// one.
    /// </summary>
    public GameEntity ReplaceParrySpamFactor(float newValue) {
        var index = 91;
        var component = (Gameplay.Combat.Parry.ParrySpamFactor)CreateComponent(index, typeof(Gameplay.Combat.Parry.ParrySpamFactor));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removes whatever is at index 91. After this, hasParrySpamFactor reports false.
    /// </summary>
    public GameEntity RemoveParrySpamFactor() {
        RemoveComponent(91);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Holds an IAffectable reference at index 92. ParryTarget returns the reference assigned by
    /// the most recent Add or Replace.
    /// </summary>
    public Gameplay.Combat.Parry.ParryTarget parryTarget { get { return (Gameplay.Combat.Parry.ParryTarget)GetComponent(92); } }
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable ParryTarget { get { return parryTarget.Value; } }
    public bool hasParryTarget { get { return HasComponent(92); } }

    /// <summary>
    /// Value is assigned before AddComponent, so the component is complete when the entity receives
    /// it. Swapping those two lines would hand over a component whose Value is still unset.
    /// </summary>
    public GameEntity AddParryTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 92;
        var component = (Gameplay.Combat.Parry.ParryTarget)CreateComponent(index, typeof(Gameplay.Combat.Parry.ParryTarget));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Use this to point at a new target while keeping index 92 occupied. The component passed in
    /// carries only the new reference.
    /// </summary>
    public GameEntity ReplaceParryTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 92;
        var component = (Gameplay.Combat.Parry.ParryTarget)CreateComponent(index, typeof(Gameplay.Combat.Parry.ParryTarget));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveParryTarget() {
        RemoveComponent(92);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Float stored at index 93. ParryWindow reads it through parryWindow without checking
    /// presence, so hasParryWindow guards the read.
    /// </summary>
    public Gameplay.Combat.Parry.ParryWindow parryWindow { get { return (Gameplay.Combat.Parry.ParryWindow)GetComponent(93); } }
    public float ParryWindow { get { return parryWindow.Value; } }
    public bool hasParryWindow { get { return HasComponent(93); } }

    /// <summary>
    /// Example: AddParryWindow(0.25f) followed by ReplaceParryWindow(0.4f) leaves ParryWindow
    /// reading 0.4, and index 93 stays occupied throughout.
    /// </summary>
    public GameEntity AddParryWindow(float newValue) {
        var index = 93;
        var component = (Gameplay.Combat.Parry.ParryWindow)CreateComponent(index, typeof(Gameplay.Combat.Parry.ParryWindow));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceParryWindow(float newValue) {
        var index = 93;
        var component = (Gameplay.Combat.Parry.ParryWindow)CreateComponent(index, typeof(Gameplay.Combat.Parry.ParryWindow));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveParryWindow() {
        RemoveComponent(93);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 90. It is the neighbour of isParryAttributes at 89 but a separate component,
    /// so setting one never changes the other.
    /// </summary>
    public bool isParrying {
        get { return HasComponent(90); }
        set {
            if (value != isParrying) {
                var index = 90;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : parryingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 163. When set, it draws either a pooled instance or pausedComponent, like
    /// every other flag here.
    /// </summary>
    public bool isPaused {
        get { return HasComponent(163); }
        set {
            if (value != isPaused) {
                var index = 163;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : pausedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// The four performed flags use 63, 64, 65 and 66. Each is independent, so several can be true
    /// on one entity at the same time.
    /// </summary>
    public bool isPerformedAbility {
        get { return HasComponent(63); }
        set {
            if (value != isPerformedAbility) {
                var index = 63;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : performedAbilityComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 64. Its guard compares against isPerformedAttack, the getter for the same
    /// index.
    /// </summary>
    public bool isPerformedAttack {
        get { return HasComponent(64); }
        set {
            if (value != isPerformedAttack) {
                var index = 64;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : performedAttackComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 65. With an empty pool it adds performedCastPointComponent.
    /// </summary>
    public bool isPerformedCastPoint {
        get { return HasComponent(65); }
        set {
            if (value != isPerformedCastPoint) {
                var index = 65;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : performedCastPointComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 66, the last of the consecutive performed flags.
    /// </summary>
    public bool isPerformedSacrificialAttack {
        get { return HasComponent(66); }
        set {
            if (value != isPerformedSacrificialAttack) {
                var index = 66;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : performedSacrificialAttackComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Float stored at index 225. Period returns the Value of the component currently held there.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.Period period { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Period)GetComponent(225); } }
    public float Period { get { return period.Value; } }
    public bool hasPeriod { get { return HasComponent(225); } }

    /// <summary>
    /// Returns this, so setup can chain, for example entity.AddPeriod(0.5f).AddProducer(source),
    /// with each call adding its own component.
    /// </summary>
    public GameEntity AddPeriod(float newValue) {
        var index = 225;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Period)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Period));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplacePeriod(float newValue) {
        var index = 225;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Period)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Period));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemovePeriod() {
        RemoveComponent(225);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Holds a BossPhase value at index 67. The component type is Phase, and the value type is
    /// BossPhase.
    /// </summary>
    public Gameplay.Bosses.Phase phase { get { return (Gameplay.Bosses.Phase)GetComponent(67); } }
    public Gameplay.Bosses.BossPhase Phase { get { return phase.Value; } }
    public bool hasPhase { get { return HasComponent(67); } }

    public GameEntity AddPhase(Gameplay.Bosses.BossPhase newValue) {
        var index = 67;
        var component = (Gameplay.Bosses.Phase)CreateComponent(index, typeof(Gameplay.Bosses.Phase));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replacing the phase keeps index 67 occupied and puts in a component carrying the new
    /// BossPhase.
    /// </summary>
    public GameEntity ReplacePhase(Gameplay.Bosses.BossPhase newValue) {
        var index = 67;
        var component = (Gameplay.Bosses.Phase)CreateComponent(index, typeof(Gameplay.Bosses.Phase));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemovePhase() {
        RemoveComponent(67);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Holds a dictionary from BossPhase to HpPhaseCondition at index 68. It sits next to the
    /// single Phase at 67.
    /// </summary>
    public Gameplay.Bosses.PhaseHpConditions phaseHpConditions { get { return (Gameplay.Bosses.PhaseHpConditions)GetComponent(68); } }
    public System.Collections.Generic.Dictionary<Gameplay.Bosses.BossPhase, Gameplay.Bosses.PhaseConditions.HpPhaseCondition> PhaseHpConditions { get { return phaseHpConditions.Value; } }
    public bool hasPhaseHpConditions { get { return HasComponent(68); } }

    /// <summary>
    /// The dictionary handed in becomes the component's Value as passed. The shown code builds no
    /// new dictionary.
    /// </summary>
    public GameEntity AddPhaseHpConditions(System.Collections.Generic.Dictionary<Gameplay.Bosses.BossPhase, Gameplay.Bosses.PhaseConditions.HpPhaseCondition> newValue) {
        var index = 68;
        var component = (Gameplay.Bosses.PhaseHpConditions)CreateComponent(index, typeof(Gameplay.Bosses.PhaseHpConditions));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplacePhaseHpConditions(System.Collections.Generic.Dictionary<Gameplay.Bosses.BossPhase, Gameplay.Bosses.PhaseConditions.HpPhaseCondition> newValue) {
        var index = 68;
        var component = (Gameplay.Bosses.PhaseHpConditions)CreateComponent(index, typeof(Gameplay.Bosses.PhaseHpConditions));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemovePhaseHpConditions() {
        RemoveComponent(68);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Vector2 is a struct, so reading PivotScreenPosition yields a copy. Changing that copy's x or
    /// y leaves the stored value as it was; use ReplacePivotScreenPosition to change it.
    /// </summary>
    public Gameplay.Components.PivotScreenPosition pivotScreenPosition { get { return (Gameplay.Components.PivotScreenPosition)GetComponent(164); } }
    public UnityEngine.Vector2 PivotScreenPosition { get { return pivotScreenPosition.Value; } }
    public bool hasPivotScreenPosition { get { return HasComponent(164); } }

    public GameEntity AddPivotScreenPosition(UnityEngine.Vector2 newValue) {
        var index = 164;
        var component = (Gameplay.Components.PivotScreenPosition)CreateComponent(index, typeof(Gameplay.Components.PivotScreenPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Example: ReplacePivotScreenPosition(new Vector2(120, 80)) makes later reads of
    /// PivotScreenPosition return (120, 80).
    /// </summary>
    public GameEntity ReplacePivotScreenPosition(UnityEngine.Vector2 newValue) {
        var index = 164;
        var component = (Gameplay.Components.PivotScreenPosition)CreateComponent(index, typeof(Gameplay.Components.PivotScreenPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemovePivotScreenPosition() {
        RemoveComponent(164);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Holds a Transform reference at index 165, right after the screen-position component at 164.
    /// The two are separate components.
    /// </summary>
    public Gameplay.Components.PivotTransform pivotTransform { get { return (Gameplay.Components.PivotTransform)GetComponent(165); } }
    public UnityEngine.Transform PivotTransform { get { return pivotTransform.Value; } }
    public bool hasPivotTransform { get { return HasComponent(165); } }

    public GameEntity AddPivotTransform(UnityEngine.Transform newValue) {
        var index = 165;
        var component = (Gameplay.Components.PivotTransform)CreateComponent(index, typeof(Gameplay.Components.PivotTransform));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplacePivotTransform(UnityEngine.Transform newValue) {
        var index = 165;
        var component = (Gameplay.Components.PivotTransform)CreateComponent(index, typeof(Gameplay.Components.PivotTransform));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemovePivotTransform() {
        RemoveComponent(165);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 58. A true-to-true or false-to-false assignment returns without calling the
    /// pool, add or remove.
    /// </summary>
    public bool isPlacedLastHit {
        get { return HasComponent(58); }
        set {
            if (value != isPlacedLastHit) {
                var index = 58;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : placedLastHitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 166. Setting it true adds the marker, and setting it false removes it through
    /// the same index.
    /// </summary>
    public bool isPlayerRespawnRequest {
        get { return HasComponent(166); }
        set {
            if (value != isPlayerRespawnRequest) {
                var index = 166;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerRespawnRequestComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Int id stored at index 209. The getter returns the stored Value unchanged.
    /// </summary>
    public Gameplay.DirectedAttacks.PregeneratedDirectedAttackId pregeneratedDirectedAttackId { get { return (Gameplay.DirectedAttacks.PregeneratedDirectedAttackId)GetComponent(209); } }
    public int PregeneratedDirectedAttackId { get { return pregeneratedDirectedAttackId.Value; } }
    public bool hasPregeneratedDirectedAttackId { get { return HasComponent(209); } }

    public GameEntity AddPregeneratedDirectedAttackId(int newValue) {
        var index = 209;
        var component = (Gameplay.DirectedAttacks.PregeneratedDirectedAttackId)CreateComponent(index, typeof(Gameplay.DirectedAttacks.PregeneratedDirectedAttackId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplacePregeneratedDirectedAttackId(int newValue) {
        var index = 209;
        var component = (Gameplay.DirectedAttacks.PregeneratedDirectedAttackId)CreateComponent(index, typeof(Gameplay.DirectedAttacks.PregeneratedDirectedAttackId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemovePregeneratedDirectedAttackId() {
        RemoveComponent(209);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Holds an IAffectable at index 226. It uses the same value type as ParryTarget at 92 but is a
    /// different component, so each can point to a different object.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.Producer producer { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Producer)GetComponent(226); } }
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Producer { get { return producer.Value; } }
    public bool hasProducer { get { return HasComponent(226); } }

    public GameEntity AddProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 226;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Producer)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 226;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Producer)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveProducer() {
        RemoveComponent(226);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 167. With an empty pool it adds projectileComponent.
    /// </summary>
    public bool isProjectile {
        get { return HasComponent(167); }
        set {
            if (value != isProjectile) {
                var index = 167;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : projectileComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Holds an RSG IPendingPromise at index 23. PromiseHandle returns the stored promise object
    /// through promiseHandle.
    /// </summary>
    public Common.Timers.Delays.PromiseHandle promiseHandle { get { return (Common.Timers.Delays.PromiseHandle)GetComponent(23); } }
    public RSG.IPendingPromise PromiseHandle { get { return promiseHandle.Value; } }
    public bool hasPromiseHandle { get { return HasComponent(23); } }

    public GameEntity AddPromiseHandle(RSG.IPendingPromise newValue) {
        var index = 23;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplacePromiseHandle(RSG.IPendingPromise newValue) {
        var index = 23;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Removes the component at index 23. The promise it referenced is not touched by this method.
    /// </summary>
    public GameEntity RemovePromiseHandle() {
        RemoveComponent(23);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 222. It follows the same pool-or-field pattern as the other flags.
    /// </summary>
    public bool isPure {
        get { return HasComponent(222); }
        set {
            if (value != isPure) {
                var index = 222;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : pureComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// The component type is QuestMarkComponent, while the accessor names drop the suffix. Index
    /// 168 is what ties the two together.
    /// </summary>
    public Gameplay.Components.QuestMarkComponent questMark { get { return (Gameplay.Components.QuestMarkComponent)GetComponent(168); } }
    public Mechanics.EntityQuestMark QuestMark { get { return questMark.Value; } }
    public bool hasQuestMark { get { return HasComponent(168); } }

    public GameEntity AddQuestMark(Mechanics.EntityQuestMark newValue) {
        var index = 168;
        var component = (Gameplay.Components.QuestMarkComponent)CreateComponent(index, typeof(Gameplay.Components.QuestMarkComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceQuestMark(Mechanics.EntityQuestMark newValue) {
        var index = 168;
        var component = (Gameplay.Components.QuestMarkComponent)CreateComponent(index, typeof(Gameplay.Components.QuestMarkComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveQuestMark() {
        RemoveComponent(168);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Float stored at index 85. Radius reads it without a presence check, so callers test
    /// hasRadius first.
    /// </summary>
    public Gameplay.Combat.Attacks.Radius radius { get { return (Gameplay.Combat.Attacks.Radius)GetComponent(85); } }
    public float Radius { get { return radius.Value; } }
    public bool hasRadius { get { return HasComponent(85); } }

    public GameEntity AddRadius(float newValue) {
        var index = 85;
        var component = (Gameplay.Combat.Attacks.Radius)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Radius));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceRadius(float newValue) {
        var index = 85;
        var component = (Gameplay.Combat.Attacks.Radius)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Radius));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveRadius() {
        RemoveComponent(85);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// RageBar at 170 and Rage at 169 are separate components. Replacing Rage does not update the
    /// StatBar stored here.
    /// </summary>
    public Gameplay.Components.RageBar rageBar { get { return (Gameplay.Components.RageBar)GetComponent(170); } }
    public Assets.CodeBase.View.UI.UIControls.StatBar RageBar { get { return rageBar.Value; } }
    public bool hasRageBar { get { return HasComponent(170); } }

    public GameEntity AddRageBar(Assets.CodeBase.View.UI.UIControls.StatBar newValue) {
        var index = 170;
        var component = (Gameplay.Components.RageBar)CreateComponent(index, typeof(Gameplay.Components.RageBar));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceRageBar(Assets.CodeBase.View.UI.UIControls.StatBar newValue) {
        var index = 170;
        var component = (Gameplay.Components.RageBar)CreateComponent(index, typeof(Gameplay.Components.RageBar));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveRageBar() {
        RemoveComponent(170);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Float stored at index 169. Example: AddRage(10f).ReplaceRage(25f) leaves Rage reading 25.
    /// </summary>
    public Gameplay.Components.Rage rage { get { return (Gameplay.Components.Rage)GetComponent(169); } }
    public float Rage { get { return rage.Value; } }
    public bool hasRage { get { return HasComponent(169); } }

    public GameEntity AddRage(float newValue) {
        var index = 169;
        var component = (Gameplay.Components.Rage)CreateComponent(index, typeof(Gameplay.Components.Rage));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceRage(float newValue) {
        var index = 169;
        var component = (Gameplay.Components.Rage)CreateComponent(index, typeof(Gameplay.Components.Rage));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveRage() {
        RemoveComponent(169);
        return this;
    }
}

public sealed partial class GameEntity {

    /// <summary>
    /// Flag at index 171. It uses the same guarded add or remove as every other flag property in
    /// this file.
    /// </summary>
    public bool isReached {
        get { return HasComponent(171); }
        set {
            if (value != isReached) {
                var index = 171;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : reachedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}

#pragma warning restore 1591
