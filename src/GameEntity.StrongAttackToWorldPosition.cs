public sealed partial class GameEntity {

    /// <summary>
    /// The flag's whole state is whether the entity has a component at index 87. The getter asks
    /// HasComponent and the setter adds or removes that index, so no separate bool is stored
    /// anywhere.
    /// </summary>
    public bool isStrongAttack {
        get { return HasComponent(87); }
        set {
            // Writing the value the entity already has does nothing. Setting isStrongAttack = true
            // twice makes one AddComponent call on the first write and none on the second.
            if (value != isStrongAttack) {
                var index = 87;
                if (value) {
                    // A pooled instance for index 87 is popped and reused when the pool's count is
                    // above zero. With an empty pool, the strongAttackComponent field is passed
                    // instead, so neither branch constructs a component here.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : strongAttackComponent;

                    // The chosen instance goes in under the same index the getter checks. Keeping
                    // 87 identical in the getter and in both setter branches is what makes a true
                    // write read back as true.
                    AddComponent(index, component);
                } else {
                    // Clearing the flag removes index 87 only. Because of the guard above, this
                    // runs only when the getter reported the component present.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This is the same flag pattern, under index 187. It is a different index from
    /// isSuperStrongShake at 188, so one entity can carry both flags at once and clearing one
    /// leaves the other.
    /// </summary>
    public bool isStrongShake {
        get { return HasComponent(187); }
        set {
            // Trace for an entity without 187: setting true passes the guard, consults the pool
            // and adds the component. A later false calls RemoveComponent(187). A second false is
            // stopped here because the getter already returns false.
            if (value != isStrongShake) {
                var index = 187;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : strongShakeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag lives at index 216. As with every flag property here, the getter and the setter
    /// must use the same number, or a true write would not read back.
    /// </summary>
    public bool isStunned {
        get { return HasComponent(216); }
        set {
            if (value != isStunned) {
                var index = 216;
                if (value) {
                    // If the pool for 216 holds two instances, Pop takes one and leaves one for
                    // the next write. Only when the count is 0 is the stunnedComponent field used
                    // instead.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : stunnedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag uses index 237, the highest index in this class. The add and remove path is
    /// identical to the other flags; only the index and the fallback field differ.
    /// </summary>
    public bool isSucceeded {
        get { return HasComponent(237); }
        set {
            if (value != isSucceeded) {
                var index = 237;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : succeededComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The summon flag sits at index 59 and is unrelated to TargetAllyPositions at 45, so setting
    /// it neither requires nor creates that list component.
    /// </summary>
    public bool isSummon {
        get { return HasComponent(59); }
        set {
            if (value != isSummon) {
                var index = 59;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : summonComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 188 is independent of isStrongShake at 187. Setting this flag does not clear the
    /// weaker one, so callers decide which combination an entity carries.
    /// </summary>
    public bool isSuperStrongShake {
        get { return HasComponent(188); }
        set {
            if (value != isSuperStrongShake) {
                var index = 188;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : superStrongShakeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Left and right use separate indices, 189 and 190. Nothing in either setter clears the other
    /// direction, so both can be true at the same time unless callers prevent it.
    /// </summary>
    public bool isSwitchTargetsLeft {
        get { return HasComponent(189); }
        set {
            if (value != isSwitchTargetsLeft) {
                var index = 189;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : switchTargetsLeftComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This mirrors isSwitchTargetsLeft with index 190 and its own fallback field,
    /// switchTargetsRightComponent.
    /// </summary>
    public bool isSwitchTargetsRight {
        get { return HasComponent(190); }
        set {
            if (value != isSwitchTargetsRight) {
                var index = 190;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : switchTargetsRightComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Whatever GetComponent returns for index 45 is cast to TargetAllyPositionsComponent. An
    /// explicit reference cast like this throws at runtime if an object of another type was stored
    /// under 45.
    /// </summary>
    public Gameplay.Bosses.Common.TargetAllyPositionsComponent targetAllyPositions { get { return (Gameplay.Bosses.Common.TargetAllyPositionsComponent)GetComponent(45); } }
    /// <summary>
    /// This shortcut returns the component's list by going through the typed getter above. Where
    /// the component may be absent, test hasTargetAllyPositions before reading it.
    /// </summary>
    public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> TargetAllyPositions { get { return targetAllyPositions.Value; } }
    public bool hasTargetAllyPositions { get { return HasComponent(45); } }

    /// <summary>
    /// Add and Replace build the component the same way, from CreateComponent with index 45 and the
    /// component type, then setting Value. They differ only in whether AddComponent or
    /// ReplaceComponent receives it.
    /// </summary>
    public GameEntity AddTargetAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue) {
        var index = 45;
        var component = (Gameplay.Bosses.Common.TargetAllyPositionsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.TargetAllyPositionsComponent));
        // Value is set before the component is handed over, so the component already carries the
        // new list when AddComponent receives it.
        component.Value = newValue;
        AddComponent(index, component);
        // Returning this lets calls chain, for example
        // entity.AddTargetAllyPositions(list).AddTarget(t).AddTimeSinceLastTick(0f).
        return this;
    }

    /// <summary>
    /// Unlike the flag setters, there is no equality check here. Each call builds a component
    /// through CreateComponent and passes it to ReplaceComponent, even when newValue is the same
    /// list already stored.
    /// </summary>
    public GameEntity ReplaceTargetAllyPositions(System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> newValue) {
        var index = 45;
        var component = (Gameplay.Bosses.Common.TargetAllyPositionsComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.TargetAllyPositionsComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Only index 45 is removed. This method does not clear or otherwise touch the list object that
    /// was stored.
    /// </summary>
    public GameEntity RemoveTargetAllyPositions() {
        RemoveComponent(45);
        return this;
    }

    /// <summary>
    /// Index 227 holds the target as an IAffectable. The lowercase member returns the component and
    /// the capitalized one returns its Value, a split that every value component in this class
    /// follows.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.Target target { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Target)GetComponent(227); } }
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Target { get { return target.Value; } }
    public bool hasTarget { get { return HasComponent(227); } }

    /// <summary>
    /// The argument is typed as the interface, so any IAffectable implementation can be stored.
    /// Read it back through Target, which unwraps component.Value.
    /// </summary>
    public GameEntity AddTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 227;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Target)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// ReplaceTarget swaps the target held at 227 using a component obtained from CreateComponent.
    /// It is the call for retargeting, as opposed to removing and re-adding.
    /// </summary>
    public GameEntity ReplaceTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 227;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Target)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveTarget() {
        RemoveComponent(227);
        return this;
    }

    /// <summary>
    /// The component type here is ThirdPhaseHpCondition, while the value it holds is an
    /// HpPhaseCondition. The casts in Add and Replace must name the component type, not the value
    /// type.
    /// </summary>
    public Gameplay.Bosses.ThirdPhaseHpCondition thirdPhaseHpCondition { get { return (Gameplay.Bosses.ThirdPhaseHpCondition)GetComponent(71); } }
    public Gameplay.Bosses.PhaseConditions.HpPhaseCondition ThirdPhaseHpCondition { get { return thirdPhaseHpCondition.Value; } }
    public bool hasThirdPhaseHpCondition { get { return HasComponent(71); } }

    /// <summary>
    /// The condition object is stored as passed. Nothing here evaluates it against the entity's
    /// health; that is left to code that reads ThirdPhaseHpCondition.
    /// </summary>
    public GameEntity AddThirdPhaseHpCondition(Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
        var index = 71;
        var component = (Gameplay.Bosses.ThirdPhaseHpCondition)CreateComponent(index, typeof(Gameplay.Bosses.ThirdPhaseHpCondition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceThirdPhaseHpCondition(Gameplay.Bosses.PhaseConditions.HpPhaseCondition newValue) {
        var index = 71;
        var component = (Gameplay.Bosses.ThirdPhaseHpCondition)CreateComponent(index, typeof(Gameplay.Bosses.ThirdPhaseHpCondition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveThirdPhaseHpCondition() {
        RemoveComponent(71);
        return this;
    }

    /// <summary>
    /// Index 228 holds a single float. For example, AddTimeSinceLastTick(0f) followed by
    /// ReplaceTimeSinceLastTick(0.25f) leaves TimeSinceLastTick reading 0.25.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick timeSinceLastTick { get { return (Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick)GetComponent(228); } }
    public float TimeSinceLastTick { get { return timeSinceLastTick.Value; } }
    public bool hasTimeSinceLastTick { get { return HasComponent(228); } }

    public GameEntity AddTimeSinceLastTick(float newValue) {
        var index = 228;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// No arithmetic happens here. Callers compute the new float and pass the finished value, and
    /// each update costs one CreateComponent plus one ReplaceComponent call.
    /// </summary>
    public GameEntity ReplaceTimeSinceLastTick(float newValue) {
        var index = 228;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// After removal, hasTimeSinceLastTick turns false, and TimeSinceLastTick should not be read
    /// until the component is added again.
    /// </summary>
    public GameEntity RemoveTimeSinceLastTick() {
        RemoveComponent(228);
        return this;
    }

    /// <summary>
    /// This flag uses index 6, with tormentressBossComponent as the fallback when the pool for 6 is
    /// empty.
    /// </summary>
    public bool isTormentressBoss {
        get { return HasComponent(6); }
        set {
            if (value != isTormentressBoss) {
                var index = 6;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : tormentressBossComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The damage modifier at 191 and Toughness at 192 are separate components. Removing or
    /// replacing one leaves the other in place.
    /// </summary>
    public Gameplay.Components.ToughDamageModifier toughDamageModifier { get { return (Gameplay.Components.ToughDamageModifier)GetComponent(191); } }
    public float ToughDamageModifier { get { return toughDamageModifier.Value; } }
    public bool hasToughDamageModifier { get { return HasComponent(191); } }

    /// <summary>
    /// These methods do not range-check the float; it goes to Value exactly as passed.
    /// </summary>
    public GameEntity AddToughDamageModifier(float newValue) {
        var index = 191;
        var component = (Gameplay.Components.ToughDamageModifier)CreateComponent(index, typeof(Gameplay.Components.ToughDamageModifier));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceToughDamageModifier(float newValue) {
        var index = 191;
        var component = (Gameplay.Components.ToughDamageModifier)CreateComponent(index, typeof(Gameplay.Components.ToughDamageModifier));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveToughDamageModifier() {
        RemoveComponent(191);
        return this;
    }

    /// <summary>
    /// The component at 192 wraps a Mechanics.Toughness object. The Toughness property returns that
    /// object through the typed getter.
    /// </summary>
    public Gameplay.Components.ToughnessComponent toughness { get { return (Gameplay.Components.ToughnessComponent)GetComponent(192); } }
    public Mechanics.Toughness Toughness { get { return toughness.Value; } }
    public bool hasToughness { get { return HasComponent(192); } }

    public GameEntity AddToughness(Mechanics.Toughness newValue) {
        var index = 192;
        var component = (Gameplay.Components.ToughnessComponent)CreateComponent(index, typeof(Gameplay.Components.ToughnessComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Replacing toughness installs a component from CreateComponent that carries the given object.
    /// Nothing here merges it with the old one.
    /// </summary>
    public GameEntity ReplaceToughness(Mechanics.Toughness newValue) {
        var index = 192;
        var component = (Gameplay.Components.ToughnessComponent)CreateComponent(index, typeof(Gameplay.Components.ToughnessComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveToughness() {
        RemoveComponent(192);
        return this;
    }

    /// <summary>
    /// The lowercase member returns the TransformComponent stored at index 193, and Transform
    /// unwraps the UnityEngine.Transform held in its Value.
    /// </summary>
    public Gameplay.Components.TransformComponent transform { get { return (Gameplay.Components.TransformComponent)GetComponent(193); } }
    public UnityEngine.Transform Transform { get { return transform.Value; } }
    public bool hasTransform { get { return HasComponent(193); } }

    public GameEntity AddTransform(UnityEngine.Transform newValue) {
        var index = 193;
        var component = (Gameplay.Components.TransformComponent)CreateComponent(index, typeof(Gameplay.Components.TransformComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Use this to point the entity at a different UnityEngine.Transform. Add and Replace differ
    /// only in which entity call receives the component.
    /// </summary>
    public GameEntity ReplaceTransform(UnityEngine.Transform newValue) {
        var index = 193;
        var component = (Gameplay.Components.TransformComponent)CreateComponent(index, typeof(Gameplay.Components.TransformComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveTransform() {
        RemoveComponent(193);
        return this;
    }

    /// <summary>
    /// isTransformed at 13 and isTransforming at 72 are independent flags. Neither setter touches
    /// the other's index, so both can be true together.
    /// </summary>
    public bool isTransformed {
        get { return HasComponent(13); }
        set {
            if (value != isTransformed) {
                var index = 13;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transformedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag uses index 72, with transformingComponent as the fallback when the pool is empty.
    /// </summary>
    public bool isTransforming {
        get { return HasComponent(72); }
        set {
            if (value != isTransforming) {
                var index = 72;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transformingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The health-transfusion flag at 60 and the cap value at 61 are separate components. Setting
    /// this flag does not add a cap, and removing the cap leaves the flag set.
    /// </summary>
    public bool isTransfusingHealth {
        get { return HasComponent(60); }
        set {
            if (value != isTransfusingHealth) {
                var index = 60;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transfusingHealthComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The cap is a plain float at index 61, read back through TransfusionCapHpPercents.
    /// </summary>
    public Gameplay.Bosses.Midgets.TransfusionCapHpPercents transfusionCapHpPercents { get { return (Gameplay.Bosses.Midgets.TransfusionCapHpPercents)GetComponent(61); } }
    public float TransfusionCapHpPercents { get { return transfusionCapHpPercents.Value; } }
    public bool hasTransfusionCapHpPercents { get { return HasComponent(61); } }

    /// <summary>
    /// A value such as 150f or a negative number is not rejected here; it is stored in Value as
    /// given.
    /// </summary>
    public GameEntity AddTransfusionCapHpPercents(float newValue) {
        var index = 61;
        var component = (Gameplay.Bosses.Midgets.TransfusionCapHpPercents)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.TransfusionCapHpPercents));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceTransfusionCapHpPercents(float newValue) {
        var index = 61;
        var component = (Gameplay.Bosses.Midgets.TransfusionCapHpPercents)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.TransfusionCapHpPercents));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveTransfusionCapHpPercents() {
        RemoveComponent(61);
        return this;
    }

    /// <summary>
    /// Index 29 holds the tutorial-dummy flag. The next property uses 30, a separate index, so the
    /// two flags are set and cleared independently.
    /// </summary>
    public bool isTutorialDummy {
        get { return HasComponent(29); }
        set {
            if (value != isTutorialDummy) {
                var index = 29;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : tutorialDummyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag uses index 30. It follows the same guard, pool-or-field and add/remove path as
    /// every other flag property.
    /// </summary>
    public bool isTutorialTipsLanguageRefresh {
        get { return HasComponent(30); }
        set {
            if (value != isTutorialTipsLanguageRefresh) {
                var index = 30;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : tutorialTipsLanguageRefreshComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The fire, ice and poison flags use indices 36, 37 and 38. Each is toggled on its own, so an
    /// entity can be under several bursts at once.
    /// </summary>
    public bool isUnderFireBurst {
        get { return HasComponent(36); }
        set {
            if (value != isUnderFireBurst) {
                var index = 36;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : underFireBurstComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 37 for ice. Its fallback is underIceBurstComponent, used when the pool for 37 is
    /// empty.
    /// </summary>
    public bool isUnderIceBurst {
        get { return HasComponent(37); }
        set {
            if (value != isUnderIceBurst) {
                var index = 37;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : underIceBurstComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 38 for poison, with underPoisonBurstComponent as its empty-pool fallback.
    /// </summary>
    public bool isUnderPoisonBurst {
        get { return HasComponent(38); }
        set {
            if (value != isUnderPoisonBurst) {
                var index = 38;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : underPoisonBurstComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag uses index 194. Setting it does not remove TargetAllyPositions or Target; those
    /// are different indices.
    /// </summary>
    public bool isUnlockTargets {
        get { return HasComponent(194); }
        set {
            if (value != isUnlockTargets) {
                var index = 194;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : unlockTargetsComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 198 sits next to WorldPosition's 197 but is unrelated. Getter and setter both use 198.
    /// </summary>
    public bool isUnskippable {
        get { return HasComponent(198); }
        set {
            if (value != isUnskippable) {
                var index = 198;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : unskippableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag uses index 223, with valueHiddenComponent as the fallback.
    /// </summary>
    public bool isValueHidden {
        get { return HasComponent(223); }
        set {
            if (value != isValueHidden) {
                var index = 223;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : valueHiddenComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag uses index 14, following the same guard and pool-or-field path as the others.
    /// </summary>
    public bool isVesselRaven {
        get { return HasComponent(14); }
        set {
            if (value != isVesselRaven) {
                var index = 14;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : vesselRavenComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 195 wraps a VibranceSpell object, and VibranceSpell returns it through the typed
    /// getter.
    /// </summary>
    public Gameplay.Components.VibranceSpellComponent vibranceSpell { get { return (Gameplay.Components.VibranceSpellComponent)GetComponent(195); } }
    public Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell VibranceSpell { get { return vibranceSpell.Value; } }
    public bool hasVibranceSpell { get { return HasComponent(195); } }

    public GameEntity AddVibranceSpell(Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell newValue) {
        var index = 195;
        var component = (Gameplay.Components.VibranceSpellComponent)CreateComponent(index, typeof(Gameplay.Components.VibranceSpellComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceVibranceSpell(Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell newValue) {
        var index = 195;
        var component = (Gameplay.Components.VibranceSpellComponent)CreateComponent(index, typeof(Gameplay.Components.VibranceSpellComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveVibranceSpell() {
        RemoveComponent(195);
        return this;
    }

    /// <summary>
    /// Index 73 holds this flag. Setting it true when it is already true is skipped by the guard,
    /// so no second component is pooled or added.
    /// </summary>
    public bool isWaitingSetup {
        get { return HasComponent(73); }
        set {
            if (value != isWaitingSetup) {
                var index = 73;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : waitingSetupComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The skill id is a plain int at index 196. Nothing here checks it, so 0 or a negative id is
    /// stored like any other.
    /// </summary>
    public Gameplay.Components.WatchingSkillId watchingSkillId { get { return (Gameplay.Components.WatchingSkillId)GetComponent(196); } }
    public int WatchingSkillId { get { return watchingSkillId.Value; } }
    public bool hasWatchingSkillId { get { return HasComponent(196); } }

    public GameEntity AddWatchingSkillId(int newValue) {
        var index = 196;
        var component = (Gameplay.Components.WatchingSkillId)CreateComponent(index, typeof(Gameplay.Components.WatchingSkillId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Switching the watched skill goes through ReplaceComponent with a component from
    /// CreateComponent, not a Remove followed by an Add.
    /// </summary>
    public GameEntity ReplaceWatchingSkillId(int newValue) {
        var index = 196;
        var component = (Gameplay.Components.WatchingSkillId)CreateComponent(index, typeof(Gameplay.Components.WatchingSkillId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveWatchingSkillId() {
        RemoveComponent(196);
        return this;
    }

    /// <summary>
    /// Index 197 holds a UnityEngine.Vector3, and WorldPosition returns the component's Value.
    /// </summary>
    public Gameplay.Components.WorldPosition worldPosition { get { return (Gameplay.Components.WorldPosition)GetComponent(197); } }
    public UnityEngine.Vector3 WorldPosition { get { return worldPosition.Value; } }
    public bool hasWorldPosition { get { return HasComponent(197); } }

    /// <summary>
    /// For example, AddWorldPosition(new Vector3(1, 0, 2)) makes WorldPosition read (1, 0, 2) until
    /// a Replace or Remove call.
    /// </summary>
    public GameEntity AddWorldPosition(UnityEngine.Vector3 newValue) {
        var index = 197;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// ReplaceWorldPosition builds a component from CreateComponent for each call, so calling it
    /// every frame means one CreateComponent and one ReplaceComponent per frame.
    /// </summary>
    public GameEntity ReplaceWorldPosition(UnityEngine.Vector3 newValue) {
        var index = 197;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Only index 197 is removed. Transform at 193, if present, stays on the entity.
    /// </summary>
    public GameEntity RemoveWorldPosition() {
        RemoveComponent(197);
        return this;
    }
}
