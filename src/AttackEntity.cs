/// <summary>
/// Gives an Entitas entity for attack data typed, chainable access to 48 components, each kept at
/// its own fixed integer index from 0 to 47. Each component with a value gets a typed getter, an
/// unwrapping property, a has-check, and Add, Replace and Remove methods. These methods build the
/// component through CreateComponent, set its field and hand it to the base entity. Flag components
/// get a single bool property that attaches or detaches them. All state lives in the base entity's
/// component slots, so every member that touches a component must use the same index and the same
/// component type. ToString goes through a lazily created EntityPrinter.
/// </summary>
public sealed class AttackEntity : Entitas.Entity, Common.ToStrings.Abstract.INamedEntity, Entitas.IEntity, Entitas.IAERC, IAttackProjectileEntity<AttackEntity>, IAttackProjectileGuaranteedEntity, IDamageEntity<AttackEntity>, IDelayEntity<AttackEntity>, IDelayDurationEntity<AttackEntity>, IDelayedActionEntity<AttackEntity>, IDestructedEntity, IEffectsEntity<AttackEntity>, IElementEntity<AttackEntity>, IEntityLinkEntity<AttackEntity>, IFrameDelayEntity<AttackEntity>, IFrontOrderEntity<AttackEntity>, IGuaranteedEffectsEntity<AttackEntity>, IIdEntity<AttackEntity>, IOriginEntity<AttackEntity>, IProducerEntity<AttackEntity>, IPromiseHandleEntity<AttackEntity>, IRipostableEntity<AttackEntity>, ISpellLinkEntity<AttackEntity>, IStrongAttackEntity, ITargetEntity<AttackEntity>, IWorldPositionEntity<AttackEntity> {

    /// <summary>
    /// Stays null until the first ToString call, then is kept and reused for the rest of the
    /// entity's life.
    /// </summary>
    Common.ToStrings.Abstract.EntityPrinter _printer;

    /// <summary>
    /// One printer serves every call on this entity. InvalidateCache runs before each
    /// BuildToString, so each call asks the printer to rebuild instead of returning text cached by
    /// an earlier call. Components added or removed in between can then show up.
    /// </summary>
    public override string ToString() {
        if (_printer == null) {
            _printer = new Common.ToStrings.Abstract.EntityPrinter(this);
        }

        _printer.InvalidateCache();
        return _printer.BuildToString();
    }

    /// <summary>
    /// Names the entity after the runtime type of its first component. For example, a components
    /// array whose first entry is a Damage component yields "Damage". An empty array makes
    /// components[0] throw IndexOutOfRangeException, and a null first entry throws
    /// NullReferenceException, so at least one non-null component is required.
    /// </summary>
    public string EntityName(Entitas.IComponent[] components) => components[0].GetType().Name;

    /// <summary>
    /// Exposes the base Entitas text that the ToString override above hides, without going through
    /// the printer.
    /// </summary>
    public string BaseToString() => base.ToString();
    
    /// <summary>
    /// The projectile parameters live at index 8. This getter, hasAttackProjectile and the Add,
    /// Replace and Remove methods below all hard-code that same index. If one of them changed
    /// alone, this cast would meet a different component type and throw InvalidCastException.
    /// </summary>
    public Gameplay.Combat.Attacks.AttackProjectile attackProjectile { get { return (Gameplay.Combat.Attacks.AttackProjectile)GetComponent(8); } }
    /// <summary>
    /// Unwraps Value with no presence check, so reading it on an entity that lacks index 8 fails.
    /// Test hasAttackProjectile first.
    /// </summary>
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams AttackProjectile { get { return attackProjectile.Value; } }
    public bool hasAttackProjectile { get { return HasComponent(8); } }

    /// <summary>
    /// CreateComponent supplies an instance of the requested type for index 8; in Entitas it can be
    /// one taken from that index's pool. Value is set before the component is attached, so it is
    /// never seen attached and unset. The method returns this so calls chain, as in
    /// entity.AddAttackProjectile(p).AddDamage(10f).
    /// </summary>
    public AttackEntity AddAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue) {
        var index = 8;
        var component = (Gameplay.Combat.Attacks.AttackProjectile)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackProjectile));
        component.Value = newValue;
        // AddComponent is meant for an empty slot. For an entity that may already hold this
        // component, ReplaceAttackProjectile is the call to use.
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Built the same way as in AddAttackProjectile, but ReplaceComponent puts the new object in
    /// place of whatever sits at index 8. The previous component object is not written to, because
    /// a fresh or pooled one receives the new Value.
    /// </summary>
    public AttackEntity ReplaceAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue) {
        var index = 8;
        var component = (Gameplay.Combat.Attacks.AttackProjectile)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackProjectile));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches index 8. In Entitas, removing a component the entity does not have throws, so guard
    /// with hasAttackProjectile when presence is uncertain.
    /// </summary>
    public AttackEntity RemoveAttackProjectile() {
        RemoveComponent(8);
        return this;
    }

    /// <summary>
    /// One instance shared by every AttackEntity. The setter below attaches it whenever the pool
    /// for index 9 is empty, instead of allocating a component per entity.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.AttackProjectileGuaranteed attackProjectileGuaranteedComponent = new Gameplay.Combat.Attacks.AttackProjectileGuaranteed();

    /// <summary>
    /// Reading tests presence at index 9, and writing attaches or detaches the component. The value
    /// != current check turns a redundant write into a no-op. Setting true twice never adds a
    /// second component at the same index, and setting false on an entity without it never calls
    /// RemoveComponent.
    /// </summary>
    public bool isAttackProjectileGuaranteed {
        get { return HasComponent(9); }
        set {
            if (value != isAttackProjectileGuaranteed) {
                var index = 9;
                if (value) {
                    // A pooled instance is preferred. With a pool Count of 2, the top item is
                    // popped and attached; with a Count of 0, the shared static instance is
                    // attached instead.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : attackProjectileGuaranteedComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index 0 holds the avatar component. Avatar unwraps its FirstHeroAvatar, and like every
    /// unwrapping property here, it fails on an entity that lacks the component.
    /// </summary>
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent avatar { get { return (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent)GetComponent(0); } }
    public CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroAvatar Avatar { get { return avatar.Value; } }
    public bool hasAvatar { get { return HasComponent(0); } }

    /// <summary>
    /// Stores the avatar reference as given. Nothing here checks for null, so a null avatar can be
    /// attached and is only noticed by whoever reads Avatar.
    /// </summary>
    public AttackEntity AddAvatar(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroAvatar newValue) {
        var index = 0;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceAvatar(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroAvatar newValue) {
        var index = 0;
        var component = (CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveAvatar() {
        RemoveComponent(0);
        return this;
    }
    
    /// <summary>
    /// A float stored at index 10. The getter hands back a copy of the number, so changing the
    /// stored timing takes ReplaceBeforeParryCheckTiming.
    /// </summary>
    public Gameplay.Combat.Attacks.BeforeParryCheckTiming beforeParryCheckTiming { get { return (Gameplay.Combat.Attacks.BeforeParryCheckTiming)GetComponent(10); } }
    public float BeforeParryCheckTiming { get { return beforeParryCheckTiming.Value; } }
    public bool hasBeforeParryCheckTiming { get { return HasComponent(10); } }

    public AttackEntity AddBeforeParryCheckTiming(float newValue) {
        var index = 10;
        var component = (Gameplay.Combat.Attacks.BeforeParryCheckTiming)CreateComponent(index, typeof(Gameplay.Combat.Attacks.BeforeParryCheckTiming));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    /// <summary>
    /// Nothing here limits the float. Zero, negative or NaN values are stored exactly as passed.
    /// </summary>
    public AttackEntity ReplaceBeforeParryCheckTiming(float newValue) {
        var index = 10;
        var component = (Gameplay.Combat.Attacks.BeforeParryCheckTiming)CreateComponent(index, typeof(Gameplay.Combat.Attacks.BeforeParryCheckTiming));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveBeforeParryCheckTiming() {
        RemoveComponent(10);
        return this;
    }

    /// <summary>
    /// Worked case for this flag at index 11. On an entity without the component and with an empty
    /// pool, setting isBlocked to true attaches blockedComponent. A second true write sees
    /// isBlocked already true and does nothing. Setting it to false then removes index 11.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.Blocked blockedComponent = new Gameplay.Combat.Attacks.Blocked();

    public bool isBlocked {
        get { return HasComponent(11); }
        set {
            if (value != isBlocked) {
                var index = 11;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : blockedComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// A flag at index 12. The getter only tests presence, so whether the pooled instance or the
    /// shared static one was attached makes no difference to what isBlowUpIfLethal reports.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.BlowUpIfLethal blowUpIfLethalComponent = new Gameplay.Combat.Attacks.BlowUpIfLethal();

    public bool isBlowUpIfLethal {
        get { return HasComponent(12); }
        set {
            if (value != isBlowUpIfLethal) {
                var index = 12;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : blowUpIfLethalComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// A flag at index 13. The parry-related value components sit nearby at indices 10, 23, 24 and
    /// 25, but each is added and removed on its own; setting this flag does not add or check any of
    /// them.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.CheckingParry checkingParryComponent = new Gameplay.Combat.Attacks.CheckingParry();

    public bool isCheckingParry {
        get { return HasComponent(13); }
        set {
            if (value != isCheckingParry) {
                var index = 13;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : checkingParryComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// A flag at index 1. Indices 0 to 7 hold component types from outside the
    /// Gameplay.Combat.Attacks namespace, which supplies every component from 8 to 38.
    /// </summary>
    static readonly CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.CrystalSwordAttack crystalSwordAttackComponent = new CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.CrystalSwordAttack();

    public bool isCrystalSwordAttack {
        get { return HasComponent(1); }
        set {
            if (value != isCrystalSwordAttack) {
                var index = 1;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : crystalSwordAttackComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// Worked case: AddDamage(25f) creates a Damage component for index 39, sets Value to 25 and
    /// attaches it. Damage then reads 25 until ReplaceDamage or RemoveDamage changes it.
    /// </summary>
    public Gameplay.Components.Damage damage { get { return (Gameplay.Components.Damage)GetComponent(39); } }
    public float Damage { get { return damage.Value; } }
    public bool hasDamage { get { return HasComponent(39); } }

    public AttackEntity AddDamage(float newValue) {
        var index = 39;
        var component = (Gameplay.Components.Damage)CreateComponent(index, typeof(Gameplay.Components.Damage));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceDamage(float newValue) {
        var index = 39;
        var component = (Gameplay.Components.Damage)CreateComponent(index, typeof(Gameplay.Components.Damage));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveDamage() {
        RemoveComponent(39);
        return this;
    }

    /// <summary>
    /// A flag at index 14. Like the other flags, it has no Add or Remove methods, and assigning the
    /// bool is the only way to change it.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.DealtDamage dealtDamageComponent = new Gameplay.Combat.Attacks.DealtDamage();

    public bool isDealtDamage {
        get { return HasComponent(14); }
        set {
            if (value != isDealtDamage) {
                var index = 14;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : dealtDamageComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// Indices 2 to 6 hold the Delay, DelayDuration, DelayedAction, FrameDelay and PromiseHandle
    /// components, all from the same timers namespace. Each one is added and removed independently,
    /// and nothing in this class keeps them together or in step.
    /// </summary>
    public Common.Timers.Delays.DelayComponent delay { get { return (Common.Timers.Delays.DelayComponent)GetComponent(2); } }
    public float Delay { get { return delay.Value; } }
    public bool hasDelay { get { return HasComponent(2); } }

    /// <summary>
    /// Stores the float as passed, with no check on sign or size; a zero or negative delay is
    /// accepted.
    /// </summary>
    public AttackEntity AddDelay(float newValue) {
        var index = 2;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceDelay(float newValue) {
        var index = 2;
        var component = (Common.Timers.Delays.DelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveDelay() {
        RemoveComponent(2);
        return this;
    }
    
    /// <summary>
    /// A second float at index 3, separate from Delay at index 2. Replacing one leaves the other
    /// untouched.
    /// </summary>
    public Common.Timers.Delays.DelayDurationComponent delayDuration { get { return (Common.Timers.Delays.DelayDurationComponent)GetComponent(3); } }
    public float DelayDuration { get { return delayDuration.Value; } }
    public bool hasDelayDuration { get { return HasComponent(3); } }

    public AttackEntity AddDelayDuration(float newValue) {
        var index = 3;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceDelayDuration(float newValue) {
        var index = 3;
        var component = (Common.Timers.Delays.DelayDurationComponent)CreateComponent(index, typeof(Common.Timers.Delays.DelayDurationComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveDelayDuration() {
        RemoveComponent(3);
        return this;
    }
    
    /// <summary>
    /// Holds the System.Action delegate reference exactly as stored. The getter returns the
    /// delegate without invoking it, and a null delegate can be stored and returned.
    /// </summary>
    public Common.Timers.Delays.DelayedAction delayedAction { get { return (Common.Timers.Delays.DelayedAction)GetComponent(4); } }
    public System.Action DelayedAction { get { return delayedAction.Value; } }
    public bool hasDelayedAction { get { return HasComponent(4); } }

    /// <summary>
    /// Only the reference is kept, so the delegate's captured variables stay reachable for as long
    /// as the component is attached.
    /// </summary>
    public AttackEntity AddDelayedAction(System.Action newValue) {
        var index = 4;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceDelayedAction(System.Action newValue) {
        var index = 4;
        var component = (Common.Timers.Delays.DelayedAction)CreateComponent(index, typeof(Common.Timers.Delays.DelayedAction));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveDelayedAction() {
        RemoveComponent(4);
        return this;
    }

    /// <summary>
    /// A flag at index 40, set through isDestructed. Setting it does not remove the entity's other
    /// components or the entity itself; it only attaches the flag.
    /// </summary>
    static readonly Gameplay.Components.Destructed destructedComponent = new Gameplay.Components.Destructed();

    public bool isDestructed {
        get { return HasComponent(40); }
        set {
            if (value != isDestructed) {
                var index = 40;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : destructedComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// The component holds the list reference passed to AddEffects or ReplaceEffects, not a copy.
    /// Later changes to that list are visible through Effects, and a list also given to
    /// AddGuaranteedEffects is shared by both components.
    /// </summary>
    public Gameplay.Combat.Attacks.Effects effects { get { return (Gameplay.Combat.Attacks.Effects)GetComponent(15); } }
    public System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> Effects { get { return effects.Value; } }
    public bool hasEffects { get { return HasComponent(15); } }

    public AttackEntity AddEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = 15;
        var component = (Gameplay.Combat.Attacks.Effects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Effects));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = 15;
        var component = (Gameplay.Combat.Attacks.Effects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Effects));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveEffects() {
        RemoveComponent(15);
        return this;
    }
    
    /// <summary>
    /// The Element value sits at index 16 and is stored as given, including whatever default value
    /// the type has.
    /// </summary>
    public Gameplay.Combat.Attacks.ElementComponent element { get { return (Gameplay.Combat.Attacks.ElementComponent)GetComponent(16); } }
    public Mechanics.Element Element { get { return element.Value; } }
    public bool hasElement { get { return HasComponent(16); } }

    public AttackEntity AddElement(Mechanics.Element newValue) {
        var index = 16;
        var component = (Gameplay.Combat.Attacks.ElementComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ElementComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceElement(Mechanics.Element newValue) {
        var index = 16;
        var component = (Gameplay.Combat.Attacks.ElementComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ElementComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveElement() {
        RemoveComponent(16);
        return this;
    }
    
    /// <summary>
    /// Index 7 holds the elemental leg reference, with the component type taken from the
    /// ElementSpider components namespace.
    /// </summary>
    public Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent elementalLeg { get { return (Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent)GetComponent(7); } }
    public Gameplay.Bosses.Challenge.ElementSpider.ElementalLeg ElementalLeg { get { return elementalLeg.Value; } }
    public bool hasElementalLeg { get { return HasComponent(7); } }

    public AttackEntity AddElementalLeg(Gameplay.Bosses.Challenge.ElementSpider.ElementalLeg newValue) {
        var index = 7;
        var component = (Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent)CreateComponent(index, typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceElementalLeg(Gameplay.Bosses.Challenge.ElementSpider.ElementalLeg newValue) {
        var index = 7;
        var component = (Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent)CreateComponent(index, typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveElementalLeg() {
        RemoveComponent(7);
        return this;
    }
    
    /// <summary>
    /// Unlike the other value components, this one keeps its number in a field named Id and has no
    /// unwrapping property. Readers use entityLink.Id after checking hasEntityLink.
    /// </summary>
    public Gameplay.Components.EntityLink entityLink { get { return (Gameplay.Components.EntityLink)GetComponent(41); } }
    public bool hasEntityLink { get { return HasComponent(41); } }

    /// <summary>
    /// Sets Id rather than Value. Any int is accepted, with no check that it refers to an existing
    /// entity.
    /// </summary>
    public AttackEntity AddEntityLink(int newId) {
        var index = 41;
        var component = (Gameplay.Components.EntityLink)CreateComponent(index, typeof(Gameplay.Components.EntityLink));
        component.Id = newId;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceEntityLink(int newId) {
        var index = 41;
        var component = (Gameplay.Components.EntityLink)CreateComponent(index, typeof(Gameplay.Components.EntityLink));
        component.Id = newId;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveEntityLink() {
        RemoveComponent(41);
        return this;
    }
    
    /// <summary>
    /// An int at index 5, unlike the float Delay at index 2. The two are independent components, so
    /// one can be present without the other.
    /// </summary>
    public Common.Timers.Delays.FrameDelayComponent frameDelay { get { return (Common.Timers.Delays.FrameDelayComponent)GetComponent(5); } }
    public int FrameDelay { get { return frameDelay.Value; } }
    public bool hasFrameDelay { get { return HasComponent(5); } }

    public AttackEntity AddFrameDelay(int newValue) {
        var index = 5;
        var component = (Common.Timers.Delays.FrameDelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.FrameDelayComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceFrameDelay(int newValue) {
        var index = 5;
        var component = (Common.Timers.Delays.FrameDelayComponent)CreateComponent(index, typeof(Common.Timers.Delays.FrameDelayComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveFrameDelay() {
        RemoveComponent(5);
        return this;
    }
    
    /// <summary>
    /// The int at index 42 is stored without clamping, so any int is accepted, negative numbers
    /// included.
    /// </summary>
    public Gameplay.Components.FrontOrder frontOrder { get { return (Gameplay.Components.FrontOrder)GetComponent(42); } }
    public int FrontOrder { get { return frontOrder.Value; } }
    public bool hasFrontOrder { get { return HasComponent(42); } }

    public AttackEntity AddFrontOrder(int newValue) {
        var index = 42;
        var component = (Gameplay.Components.FrontOrder)CreateComponent(index, typeof(Gameplay.Components.FrontOrder));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceFrontOrder(int newValue) {
        var index = 42;
        var component = (Gameplay.Components.FrontOrder)CreateComponent(index, typeof(Gameplay.Components.FrontOrder));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveFrontOrder() {
        RemoveComponent(42);
        return this;
    }
    
    /// <summary>
    /// A second effects list at index 17, separate from Effects at index 15. Adding to one does not
    /// add to the other, and the same reference-sharing as for Effects applies.
    /// </summary>
    public Gameplay.Combat.Attacks.GuaranteedEffects guaranteedEffects { get { return (Gameplay.Combat.Attacks.GuaranteedEffects)GetComponent(17); } }
    public System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> GuaranteedEffects { get { return guaranteedEffects.Value; } }
    public bool hasGuaranteedEffects { get { return HasComponent(17); } }

    public AttackEntity AddGuaranteedEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = 17;
        var component = (Gameplay.Combat.Attacks.GuaranteedEffects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.GuaranteedEffects));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceGuaranteedEffects(System.Collections.Generic.List<Gameplay.EffectProcessing.EffectDescription> newValue) {
        var index = 17;
        var component = (Gameplay.Combat.Attacks.GuaranteedEffects)CreateComponent(index, typeof(Gameplay.Combat.Attacks.GuaranteedEffects));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveGuaranteedEffects() {
        RemoveComponent(17);
        return this;
    }
    
    /// <summary>
    /// Vector3 is a struct, so the position is copied into the component on Add or Replace and
    /// copied out again by this getter. Changing the returned vector does not move the stored
    /// point.
    /// </summary>
    public Gameplay.Combat.Attacks.HitImpactPosition hitImpactPosition { get { return (Gameplay.Combat.Attacks.HitImpactPosition)GetComponent(18); } }
    public UnityEngine.Vector3 HitImpactPosition { get { return hitImpactPosition.Value; } }
    public bool hasHitImpactPosition { get { return HasComponent(18); } }

    public AttackEntity AddHitImpactPosition(UnityEngine.Vector3 newValue) {
        var index = 18;
        var component = (Gameplay.Combat.Attacks.HitImpactPosition)CreateComponent(index, typeof(Gameplay.Combat.Attacks.HitImpactPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceHitImpactPosition(UnityEngine.Vector3 newValue) {
        var index = 18;
        var component = (Gameplay.Combat.Attacks.HitImpactPosition)CreateComponent(index, typeof(Gameplay.Combat.Attacks.HitImpactPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveHitImpactPosition() {
        RemoveComponent(18);
        return this;
    }
    
    /// <summary>
    /// The int at index 43 is separate from EntityLink at index 41. Setting one never sets the
    /// other, and nothing here checks that ids are unique.
    /// </summary>
    public Gameplay.Components.Id id { get { return (Gameplay.Components.Id)GetComponent(43); } }
    public int Id { get { return id.Value; } }
    public bool hasId { get { return HasComponent(43); } }

    public AttackEntity AddId(int newValue) {
        var index = 43;
        var component = (Gameplay.Components.Id)CreateComponent(index, typeof(Gameplay.Components.Id));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceId(int newValue) {
        var index = 43;
        var component = (Gameplay.Components.Id)CreateComponent(index, typeof(Gameplay.Components.Id));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveId() {
        RemoveComponent(43);
        return this;
    }
    
    /// <summary>
    /// Holds a GameObject reference at index 19. Removing the component only detaches the reference
    /// and does not destroy the GameObject.
    /// </summary>
    public Gameplay.Combat.Attacks.ImpactPrefab impactPrefab { get { return (Gameplay.Combat.Attacks.ImpactPrefab)GetComponent(19); } }
    public UnityEngine.GameObject ImpactPrefab { get { return impactPrefab.Value; } }
    public bool hasImpactPrefab { get { return HasComponent(19); } }

    public AttackEntity AddImpactPrefab(UnityEngine.GameObject newValue) {
        var index = 19;
        var component = (Gameplay.Combat.Attacks.ImpactPrefab)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ImpactPrefab));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceImpactPrefab(UnityEngine.GameObject newValue) {
        var index = 19;
        var component = (Gameplay.Combat.Attacks.ImpactPrefab)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ImpactPrefab));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveImpactPrefab() {
        RemoveComponent(19);
        return this;
    }
    
    /// <summary>
    /// The AudioClip list is stored by reference, as with Effects. An empty list or a null list is
    /// accepted unchanged.
    /// </summary>
    public Gameplay.Combat.Attacks.MissSounds missSounds { get { return (Gameplay.Combat.Attacks.MissSounds)GetComponent(20); } }
    public System.Collections.Generic.List<UnityEngine.AudioClip> MissSounds { get { return missSounds.Value; } }
    public bool hasMissSounds { get { return HasComponent(20); } }

    public AttackEntity AddMissSounds(System.Collections.Generic.List<UnityEngine.AudioClip> newValue) {
        var index = 20;
        var component = (Gameplay.Combat.Attacks.MissSounds)CreateComponent(index, typeof(Gameplay.Combat.Attacks.MissSounds));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceMissSounds(System.Collections.Generic.List<UnityEngine.AudioClip> newValue) {
        var index = 20;
        var component = (Gameplay.Combat.Attacks.MissSounds)CreateComponent(index, typeof(Gameplay.Combat.Attacks.MissSounds));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveMissSounds() {
        RemoveComponent(20);
        return this;
    }
    
    /// <summary>
    /// The damage origin at index 21 is stored as given, and replacing it does not touch Damage at
    /// index 39.
    /// </summary>
    public Gameplay.Combat.Attacks.Origin origin { get { return (Gameplay.Combat.Attacks.Origin)GetComponent(21); } }
    public Mechanics.DamageOrigin Origin { get { return origin.Value; } }
    public bool hasOrigin { get { return HasComponent(21); } }

    public AttackEntity AddOrigin(Mechanics.DamageOrigin newValue) {
        var index = 21;
        var component = (Gameplay.Combat.Attacks.Origin)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Origin));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceOrigin(Mechanics.DamageOrigin newValue) {
        var index = 21;
        var component = (Gameplay.Combat.Attacks.Origin)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Origin));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveOrigin() {
        RemoveComponent(21);
        return this;
    }

    /// <summary>
    /// A flag at index 22, independent of isCheckingParry at index 13. Both can be set at the same
    /// time, and neither setter clears the other.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.Parried parriedComponent = new Gameplay.Combat.Attacks.Parried();

    public bool isParried {
        get { return HasComponent(22); }
        set {
            if (value != isParried) {
                var index = 22;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : parriedComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// Duration and timer are separate float components at indices 23 and 24. Nothing in this class
    /// relates one to the other or clamps either value.
    /// </summary>
    public Gameplay.Combat.Attacks.ParryCheckDuration parryCheckDuration { get { return (Gameplay.Combat.Attacks.ParryCheckDuration)GetComponent(23); } }
    public float ParryCheckDuration { get { return parryCheckDuration.Value; } }
    public bool hasParryCheckDuration { get { return HasComponent(23); } }

    public AttackEntity AddParryCheckDuration(float newValue) {
        var index = 23;
        var component = (Gameplay.Combat.Attacks.ParryCheckDuration)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ParryCheckDuration));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceParryCheckDuration(float newValue) {
        var index = 23;
        var component = (Gameplay.Combat.Attacks.ParryCheckDuration)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ParryCheckDuration));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveParryCheckDuration() {
        RemoveComponent(23);
        return this;
    }
    
    /// <summary>
    /// Updating the timer means calling ReplaceParryCheckTimer with the new number, because the
    /// getter returns a copy of the float.
    /// </summary>
    public Gameplay.Combat.Attacks.ParryCheckTimer parryCheckTimer { get { return (Gameplay.Combat.Attacks.ParryCheckTimer)GetComponent(24); } }
    public float ParryCheckTimer { get { return parryCheckTimer.Value; } }
    public bool hasParryCheckTimer { get { return HasComponent(24); } }

    public AttackEntity AddParryCheckTimer(float newValue) {
        var index = 24;
        var component = (Gameplay.Combat.Attacks.ParryCheckTimer)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ParryCheckTimer));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceParryCheckTimer(float newValue) {
        var index = 24;
        var component = (Gameplay.Combat.Attacks.ParryCheckTimer)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ParryCheckTimer));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveParryCheckTimer() {
        RemoveComponent(24);
        return this;
    }
    
    /// <summary>
    /// A float at index 25, stored without any range check, so zero or negative scales are kept as
    /// passed.
    /// </summary>
    public Gameplay.Combat.Attacks.ParryFxScale parryFxScale { get { return (Gameplay.Combat.Attacks.ParryFxScale)GetComponent(25); } }
    public float ParryFxScale { get { return parryFxScale.Value; } }
    public bool hasParryFxScale { get { return HasComponent(25); } }

    public AttackEntity AddParryFxScale(float newValue) {
        var index = 25;
        var component = (Gameplay.Combat.Attacks.ParryFxScale)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ParryFxScale));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceParryFxScale(float newValue) {
        var index = 25;
        var component = (Gameplay.Combat.Attacks.ParryFxScale)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ParryFxScale));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveParryFxScale() {
        RemoveComponent(25);
        return this;
    }

    /// <summary>
    /// A flag at index 26. Like every flag here, turning it on may attach the shared static
    /// instance.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.Perilous perilousComponent = new Gameplay.Combat.Attacks.Perilous();

    public bool isPerilous {
        get { return HasComponent(26); }
        set {
            if (value != isPerilous) {
                var index = 26;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : perilousComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// A flag at index 27. Its presence is all the getter reports.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.PlayerAttack playerAttackComponent = new Gameplay.Combat.Attacks.PlayerAttack();

    public bool isPlayerAttack {
        get { return HasComponent(27); }
        set {
            if (value != isPlayerAttack) {
                var index = 27;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : playerAttackComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// Producer and Target both wrap an IAffectable, at indices 46 and 47. Their component types
    /// differ, so each index must stay paired with its own type or the cast fails.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.Producer producer { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Producer)GetComponent(46); } }
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Producer { get { return producer.Value; } }
    public bool hasProducer { get { return HasComponent(46); } }

    public AttackEntity AddProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 46;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Producer)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 46;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Producer)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveProducer() {
        RemoveComponent(46);
        return this;
    }
    
    /// <summary>
    /// The projectile view reference at index 28 is stored as given, with no null check.
    /// </summary>
    public Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent projectileFromBackground { get { return (Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent)GetComponent(28); } }
    public CodeBase.Gameplay.Projectiles.Views.ProjectileFromBackground ProjectileFromBackground { get { return projectileFromBackground.Value; } }
    public bool hasProjectileFromBackground { get { return HasComponent(28); } }

    public AttackEntity AddProjectileFromBackground(CodeBase.Gameplay.Projectiles.Views.ProjectileFromBackground newValue) {
        var index = 28;
        var component = (Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceProjectileFromBackground(CodeBase.Gameplay.Projectiles.Views.ProjectileFromBackground newValue) {
        var index = 28;
        var component = (Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveProjectileFromBackground() {
        RemoveComponent(28);
        return this;
    }
    
    /// <summary>
    /// Holds a pending promise from the RSG promise library. Removing or replacing the component
    /// only detaches the reference and does not resolve or reject the promise.
    /// </summary>
    public Common.Timers.Delays.PromiseHandle promiseHandle { get { return (Common.Timers.Delays.PromiseHandle)GetComponent(6); } }
    public RSG.IPendingPromise PromiseHandle { get { return promiseHandle.Value; } }
    public bool hasPromiseHandle { get { return HasComponent(6); } }

    public AttackEntity AddPromiseHandle(RSG.IPendingPromise newValue) {
        var index = 6;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplacePromiseHandle(RSG.IPendingPromise newValue) {
        var index = 6;
        var component = (Common.Timers.Delays.PromiseHandle)CreateComponent(index, typeof(Common.Timers.Delays.PromiseHandle));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemovePromiseHandle() {
        RemoveComponent(6);
        return this;
    }

    /// <summary>
    /// A flag at index 29, distinct from isReadyToHit at index 30 and isDealtDamage at index 14.
    /// Each flag is toggled on its own.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.ReadyToDealDamage readyToDealDamageComponent = new Gameplay.Combat.Attacks.ReadyToDealDamage();

    public bool isReadyToDealDamage {
        get { return HasComponent(29); }
        set {
            if (value != isReadyToDealDamage) {
                var index = 29;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : readyToDealDamageComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// A flag at index 30, with the same no-op rule for redundant writes as the other flags.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.ReadyToHit readyToHitComponent = new Gameplay.Combat.Attacks.ReadyToHit();

    public bool isReadyToHit {
        get { return HasComponent(30); }
        set {
            if (value != isReadyToHit) {
                var index = 30;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : readyToHitComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// Typed as object, so any value can be stored, including boxed value types. Readers must cast
    /// RetainHandle back to the type they expect.
    /// </summary>
    public Gameplay.Combat.Attacks.RetainHandle retainHandle { get { return (Gameplay.Combat.Attacks.RetainHandle)GetComponent(31); } }
    public object RetainHandle { get { return retainHandle.Value; } }
    public bool hasRetainHandle { get { return HasComponent(31); } }

    public AttackEntity AddRetainHandle(object newValue) {
        var index = 31;
        var component = (Gameplay.Combat.Attacks.RetainHandle)CreateComponent(index, typeof(Gameplay.Combat.Attacks.RetainHandle));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceRetainHandle(object newValue) {
        var index = 31;
        var component = (Gameplay.Combat.Attacks.RetainHandle)CreateComponent(index, typeof(Gameplay.Combat.Attacks.RetainHandle));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveRetainHandle() {
        RemoveComponent(31);
        return this;
    }
    
    /// <summary>
    /// The ripostable reference at index 32 is kept as given and read back without any check.
    /// </summary>
    public Gameplay.Combat.Attacks.Ripostable ripostable { get { return (Gameplay.Combat.Attacks.Ripostable)GetComponent(32); } }
    public Assets.CodeBase.View.Controllers.Enemies.IRipostable Ripostable { get { return ripostable.Value; } }
    public bool hasRipostable { get { return HasComponent(32); } }

    public AttackEntity AddRipostable(Assets.CodeBase.View.Controllers.Enemies.IRipostable newValue) {
        var index = 32;
        var component = (Gameplay.Combat.Attacks.Ripostable)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Ripostable));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceRipostable(Assets.CodeBase.View.Controllers.Enemies.IRipostable newValue) {
        var index = 32;
        var component = (Gameplay.Combat.Attacks.Ripostable)CreateComponent(index, typeof(Gameplay.Combat.Attacks.Ripostable));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveRipostable() {
        RemoveComponent(32);
        return this;
    }

    /// <summary>
    /// A flag at index 33. It is separate from the Ripostable value component at index 32, so
    /// either can be present without the other.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.RiposteSwing riposteSwingComponent = new Gameplay.Combat.Attacks.RiposteSwing();

    public bool isRiposteSwing {
        get { return HasComponent(33); }
        set {
            if (value != isRiposteSwing) {
                var index = 33;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : riposteSwingComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// A flag at index 34. Nothing here stops it from being set alongside isStrongAttack at index
    /// 36.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.SimpleAttack simpleAttackComponent = new Gameplay.Combat.Attacks.SimpleAttack();

    public bool isSimpleAttack {
        get { return HasComponent(34); }
        set {
            if (value != isSimpleAttack) {
                var index = 34;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : simpleAttackComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// An int at index 44, stored with no check that it matches any spell.
    /// </summary>
    public Gameplay.Components.SpellLink spellLink { get { return (Gameplay.Components.SpellLink)GetComponent(44); } }
    public int SpellLink { get { return spellLink.Value; } }
    public bool hasSpellLink { get { return HasComponent(44); } }

    public AttackEntity AddSpellLink(int newValue) {
        var index = 44;
        var component = (Gameplay.Components.SpellLink)CreateComponent(index, typeof(Gameplay.Components.SpellLink));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceSpellLink(int newValue) {
        var index = 44;
        var component = (Gameplay.Components.SpellLink)CreateComponent(index, typeof(Gameplay.Components.SpellLink));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveSpellLink() {
        RemoveComponent(44);
        return this;
    }
    
    /// <summary>
    /// The string at index 35 is stored as given, with no check for null or empty text.
    /// </summary>
    public Gameplay.Combat.Attacks.StrikeSpritesPath strikeSpritesPath { get { return (Gameplay.Combat.Attacks.StrikeSpritesPath)GetComponent(35); } }
    public string StrikeSpritesPath { get { return strikeSpritesPath.Value; } }
    public bool hasStrikeSpritesPath { get { return HasComponent(35); } }

    public AttackEntity AddStrikeSpritesPath(string newValue) {
        var index = 35;
        var component = (Gameplay.Combat.Attacks.StrikeSpritesPath)CreateComponent(index, typeof(Gameplay.Combat.Attacks.StrikeSpritesPath));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceStrikeSpritesPath(string newValue) {
        var index = 35;
        var component = (Gameplay.Combat.Attacks.StrikeSpritesPath)CreateComponent(index, typeof(Gameplay.Combat.Attacks.StrikeSpritesPath));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveStrikeSpritesPath() {
        RemoveComponent(35);
        return this;
    }

    /// <summary>
    /// A flag at index 36, toggled only through isStrongAttack.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.StrongAttack strongAttackComponent = new Gameplay.Combat.Attacks.StrongAttack();

    public bool isStrongAttack {
        get { return HasComponent(36); }
        set {
            if (value != isStrongAttack) {
                var index = 36;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : strongAttackComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// Uses the same IAffectable value type as Producer but a different component type, held at
    /// index 47.
    /// </summary>
    public Gameplay.EffectProcessing.Common.EffectComponents.Target target { get { return (Gameplay.EffectProcessing.Common.EffectComponents.Target)GetComponent(47); } }
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Target { get { return target.Value; } }
    public bool hasTarget { get { return HasComponent(47); } }

    public AttackEntity AddTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 47;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Target)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceTarget(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 47;
        var component = (Gameplay.EffectProcessing.Common.EffectComponents.Target)CreateComponent(index, typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveTarget() {
        RemoveComponent(47);
        return this;
    }
    
    /// <summary>
    /// The VibranceSpell reference at index 37 is stored without copying, so changes made to that
    /// object are seen through this getter.
    /// </summary>
    public Gameplay.Combat.Attacks.VibranceSpellComponent vibranceSpell { get { return (Gameplay.Combat.Attacks.VibranceSpellComponent)GetComponent(37); } }
    public Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell VibranceSpell { get { return vibranceSpell.Value; } }
    public bool hasVibranceSpell { get { return HasComponent(37); } }

    public AttackEntity AddVibranceSpell(Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell newValue) {
        var index = 37;
        var component = (Gameplay.Combat.Attacks.VibranceSpellComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.VibranceSpellComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceVibranceSpell(Assets.CodeBase.Gameplay.Mechanics.Skills.VibranceSpell newValue) {
        var index = 37;
        var component = (Gameplay.Combat.Attacks.VibranceSpellComponent)CreateComponent(index, typeof(Gameplay.Combat.Attacks.VibranceSpellComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public AttackEntity RemoveVibranceSpell() {
        RemoveComponent(37);
        return this;
    }

    /// <summary>
    /// A flag at index 38, the highest index in the Attacks range of components.
    /// </summary>
    static readonly Gameplay.Combat.Attacks.WindingUp windingUpComponent = new Gameplay.Combat.Attacks.WindingUp();

    public bool isWindingUp {
        get { return HasComponent(38); }
        set {
            if (value != isWindingUp) {
                var index = 38;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? (Entitas.IComponent)componentPool.Pop()
                            : windingUpComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    
    /// <summary>
    /// A Vector3 at index 45, copied on the way in and on the way out, as with HitImpactPosition.
    /// </summary>
    public Gameplay.Components.WorldPosition worldPosition { get { return (Gameplay.Components.WorldPosition)GetComponent(45); } }
    public UnityEngine.Vector3 WorldPosition { get { return worldPosition.Value; } }
    public bool hasWorldPosition { get { return HasComponent(45); } }

    public AttackEntity AddWorldPosition(UnityEngine.Vector3 newValue) {
        var index = 45;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public AttackEntity ReplaceWorldPosition(UnityEngine.Vector3 newValue) {
        var index = 45;
        var component = (Gameplay.Components.WorldPosition)CreateComponent(index, typeof(Gameplay.Components.WorldPosition));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    /// <summary>
    /// Detaches index 45. As with every Remove method here, calling it on an entity without the
    /// component throws in Entitas, so check hasWorldPosition first when unsure.
    /// </summary>
    public AttackEntity RemoveWorldPosition() {
        RemoveComponent(45);
        return this;
    }
}
