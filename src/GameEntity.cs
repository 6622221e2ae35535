/*
 * Exposes each gameplay component stored on an Entitas entity through typed members keyed by a
 * fixed integer index, plus a display label and a string form. Data components share one pattern:
 * a typed getter casts GetComponent(index), a value getter reads its Value, hasX tests presence,
 * and AddX or ReplaceX gets an instance from CreateComponent, fills Value and passes it to
 * AddComponent or ReplaceComponent, returning the entity so calls can chain. Flag components are
 * bool properties that add a pooled or fallback instance on true and remove it on false.
 * EntityName labels a component array and reads Affectable through the same accessors, while
 * ToString goes through a lazily created EntityPrinter.
 */
using System.Linq;
using Common.ToStrings.Abstract;
using Entitas;

#pragma warning disable 1591
	public sealed partial class GameEntity : Entitas.Entity, INamedEntity, IActiveElementEntity<GameEntity>, IAffectableEntity<GameEntity>, IAffectionFxPrefabPathEntity<GameEntity>, IAllyPositionEntity<GameEntity>, IAttackProjectileEntity<GameEntity>, IAttackProjectileGuaranteedEntity, IBlowUpIfLethalEntity, IBossDependantEntity, ICastDurationEntity<GameEntity>, ICastIndexEntity<GameEntity>, ICastLeftEntity<GameEntity>, ICooldownEntity<GameEntity>, ICooldownDurationEntity<GameEntity>, ICooldownLeftEntity<GameEntity>, ICooldownUpEntity, IDamageEntity<GameEntity>, IDamageDealtEntity<GameEntity>, IDelayEntity<GameEntity>, IDelayDurationEntity<GameEntity>, IDelayedActionEntity<GameEntity>, IDestroyTimerEntity<GameEntity>, IDestructedEntity, IEffectLinkEntity<GameEntity>, IEffectsEntity<GameEntity>, IElectricEntity, IElementEntity<GameEntity>, IEntityLinkEntity<GameEntity>, IFrameDelayEntity<GameEntity>, IFrontOrderEntity<GameEntity>, IFxColorizeEntity<GameEntity>, IFxPrefabPathEntity<GameEntity>, IGameObjEntity<GameEntity>, IGuaranteedEffectsEntity<GameEntity>, IHeroWeaponFxEntity, IIdEntity<GameEntity>, IImmunityIgnoredEntity, IMutedSoundsEntity, INailedPointIgnoredEntity, IOriginEntity<GameEntity>, IPeriodEntity<GameEntity>, IProducerEntity<GameEntity>, IPromiseHandleEntity<GameEntity>, IPureEntity, IRageEntity<GameEntity>, IRipostableEntity<GameEntity>, ISoundFxPathEntity<GameEntity>, ISpellLinkEntity<GameEntity>, IStrongAttackEntity, ITargetAllyPositionsEntity<GameEntity>, ITargetEntity<GameEntity>, ITimeSinceLastTickEntity<GameEntity>, ITutorialTipsLanguageRefreshEntity, IValueHiddenEntity, IWorldPositionEntity<GameEntity>
{
// Created on the first ToString call and never reset afterwards, so one printer serves every later
// call on this entity.
private EntityPrinter _printer;

    // Replaces the Entitas ToString with the printer's text; the base text stays reachable through
    // BaseToString.
    public override System.String ToString()
    {
    // Lazy creation means an entity that is never printed never allocates a printer.
    if (_printer == null)
    _printer = new Common.ToStrings.Abstract.EntityPrinter(this);
    // Runs before every build, so no call depends on state the printer kept from an earlier call;
    // the text is rebuilt each time.
    _printer.InvalidateCache();
    return _printer.BuildToString();
    }

    // Picks a label from a component array. The first component, in array order, whose simple type
    // name matches one of four cases decides the result; if none match, the first component's type
    // name is used. Matching uses GetType().Name only, so namespaces are ignored. An empty array
    // skips the loop and then throws IndexOutOfRangeException at components[0].
    public System.String EntityName(IComponent[] components)
    {
    // Order matters: for an array of a Position, a SpellId and a Damage component, Position
    // matches no case, SpellId returns the spell label, and Damage is never examined.
    foreach (IComponent component in components)
        switch (component.GetType().Name)
        {
                // Presence is checked in the array, but the name comes from this entity's own
                // Affectable at index 97, not from the array entry.
                case "HitDetector" :  return (AnyWith("Affectable", components)) ? Affectable.Name : "Hittable";
                // Only the stored Value is guarded: a present Affectable component whose Value is
                // null yields "NULL", but the component itself must exist.
                case "Affectable" :  return Affectable?.Name ?? "NULL";
                // Checked in priority order: a RiposteSwing anywhere in the array wins, then a
                // component whose type name is exactly ElementComponent gives the element plus
                // "Damage", for example an Element printing as X gives "XDamage"; otherwise the
                // label is "Damage".
                case "Damage" :  return (AnyWith("RiposteSwing", components)) ? "RiposteSwing" : (AnyWith("ElementComponent", components)) ? $"{Element}Damage" : "Damage";
                // Builds the label from whatever SpellId's own ToString produces.
                case "SpellId" :  return $"Spell Id:{SpellId}";
        }
    // Fallback when no component matched any case, and the line that throws on an empty array.
    return components[0].GetType().Name;
    }

    // Gives callers the plain Entitas text, since ToString on this class returns the printer
    // output instead.
    public System.String BaseToString()
    {
    return base.ToString();
    }

    // Linear scan by simple type name; @in is the verbatim form of the in keyword used as a
    // parameter name.
    System.Boolean AnyWith(System.String name, IComponent[] @in)
    {
    // Any returns false for an empty array, so every case that depends on it falls through to its
    // plain label.
    return @in.Any(x => x.GetType().Name == name);
    }

    // Flag component at index 0: the getter is only a presence test and the setter adds or removes
    // the component.
    public System.Boolean isAchievementFulfilled {
        get { return HasComponent(0); }
        set {
            // The change check makes a repeated set a no-op, so AddComponent is reached only when
            // the flag is absent and RemoveComponent only when it is present.
            if (value != isAchievementFulfilled) {
                var index = 0;
                if (value) {
                    // A pooled instance is reused first; only an empty pool falls back to
                    // achievementFulfilledComponent.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : achievementFulfilledComponent;

                    AddComponent(index, component);
                } else {
                    // Removal gives the instance back to Entitas, so a later true set may find it
                    // in the pool.
                    RemoveComponent(index);
                }
            }
        }
    }
    // Typed view of index 1; the cast and the Value read below require
    // hasAchievementParameterToAdd to be true.
    public CodeBase.Gameplay.Achievements.AchievementParameterToAdd achievementParameterToAdd { get { return (CodeBase.Gameplay.Achievements.AchievementParameterToAdd)GetComponent(1); } }
    public System.String AchievementParameterToAdd { get { return achievementParameterToAdd.Value; } }

    public System.Boolean hasAchievementParameterToAdd { get { return HasComponent(1); } }

    // CreateComponent may return a reused instance, so Value is overwritten every time. Assigning
    // it before AddComponent means anything reacting to the add already sees the new string.
    // Returning this allows chaining, e.g.
    // AddAchievementParameterToAdd(p).AddAchievementValueToAdd(1).
    public GameEntity AddAchievementParameterToAdd(System.String newValue) {
        var index = 1;
        var component = (CodeBase.Gameplay.Achievements.AchievementParameterToAdd)CreateComponent(index, typeof(CodeBase.Gameplay.Achievements.AchievementParameterToAdd));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    // Same construction as the add, but ReplaceComponent swaps whatever sits at index 1, so it
    // works whether or not the component is already there.
    public GameEntity ReplaceAchievementParameterToAdd(System.String newValue) {
        var index = 1;
        var component = (CodeBase.Gameplay.Achievements.AchievementParameterToAdd)CreateComponent(index, typeof(CodeBase.Gameplay.Achievements.AchievementParameterToAdd));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    // After removal the two getters above must not be read until the component is added again.
    public GameEntity RemoveAchievementParameterToAdd() {
        RemoveComponent(1);
        return this;
    }
    // Index 2 holds an AchievementTypeId. The getter, has, add, replace and remove all hard-code
    // 2, so changing the index means changing all five together.
    public CodeBase.Gameplay.Achievements.AchievementType achievementType { get { return (CodeBase.Gameplay.Achievements.AchievementType)GetComponent(2); } }
    public Assets.CodeBase.StaticData.EntityIds.AchievementTypeId AchievementType { get { return achievementType.Value; } }

    public System.Boolean hasAchievementType { get { return HasComponent(2); } }

    public GameEntity AddAchievementType(Assets.CodeBase.StaticData.EntityIds.AchievementTypeId newValue) {
        var index = 2;
        var component = (CodeBase.Gameplay.Achievements.AchievementType)CreateComponent(index, typeof(CodeBase.Gameplay.Achievements.AchievementType));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAchievementType(Assets.CodeBase.StaticData.EntityIds.AchievementTypeId newValue) {
        var index = 2;
        var component = (CodeBase.Gameplay.Achievements.AchievementType)CreateComponent(index, typeof(CodeBase.Gameplay.Achievements.AchievementType));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAchievementType() {
        RemoveComponent(2);
        return this;
    }
    // Same flag pattern as isAchievementFulfilled, at index 3, with
    // achievementUpdateRequestComponent as the fallback when the pool is empty.
    public System.Boolean isAchievementUpdateRequest {
        get { return HasComponent(3); }
        set {
            if (value != isAchievementUpdateRequest) {
                var index = 3;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : achievementUpdateRequestComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // Integer payload at index 4; after AddAchievementValueToAdd(5), AchievementValueToAdd returns
    // 5 until it is replaced or removed.
    public CodeBase.Gameplay.Achievements.AchievementValueToAdd achievementValueToAdd { get { return (CodeBase.Gameplay.Achievements.AchievementValueToAdd)GetComponent(4); } }
    public System.Int32 AchievementValueToAdd { get { return achievementValueToAdd.Value; } }

    public System.Boolean hasAchievementValueToAdd { get { return HasComponent(4); } }

    public GameEntity AddAchievementValueToAdd(System.Int32 newValue) {
        var index = 4;
        var component = (CodeBase.Gameplay.Achievements.AchievementValueToAdd)CreateComponent(index, typeof(CodeBase.Gameplay.Achievements.AchievementValueToAdd));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAchievementValueToAdd(System.Int32 newValue) {
        var index = 4;
        var component = (CodeBase.Gameplay.Achievements.AchievementValueToAdd)CreateComponent(index, typeof(CodeBase.Gameplay.Achievements.AchievementValueToAdd));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAchievementValueToAdd() {
        RemoveComponent(4);
        return this;
    }
    // Indices do not follow declaration order: this flag uses 96 while the next accessors use 10
    // and 55, so a component's index cannot be inferred from its position in the class.
    public System.Boolean isActive {
        get { return HasComponent(96); }
        set {
            if (value != isActive) {
                var index = 96;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : activeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // Index 10 stores a Mechanics.Element; on an entity that already has one, ReplaceActiveElement
    // changes it.
    public CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement activeElement { get { return (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement)GetComponent(10); } }
    public Mechanics.Element ActiveElement { get { return activeElement.Value; } }

    public System.Boolean hasActiveElement { get { return HasComponent(10); } }

    public GameEntity AddActiveElement(Mechanics.Element newValue) {
        var index = 10;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceActiveElement(Mechanics.Element newValue) {
        var index = 10;
        var component = (CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement)CreateComponent(index, typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveActiveElement() {
        RemoveComponent(10);
        return this;
    }
    // Index 55 holds an IGameMonster reference, so the component keeps pointing at the same
    // monster object until it is replaced or removed.
    public Gameplay.Bosses.Midgets.ActiveSacrificeTarget activeSacrificeTarget { get { return (Gameplay.Bosses.Midgets.ActiveSacrificeTarget)GetComponent(55); } }
    public Assets.CodeBase.View.Controllers.Enemies.Abstract.IGameMonster ActiveSacrificeTarget { get { return activeSacrificeTarget.Value; } }

    public System.Boolean hasActiveSacrificeTarget { get { return HasComponent(55); } }

    public GameEntity AddActiveSacrificeTarget(Assets.CodeBase.View.Controllers.Enemies.Abstract.IGameMonster newValue) {
        var index = 55;
        var component = (Gameplay.Bosses.Midgets.ActiveSacrificeTarget)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.ActiveSacrificeTarget));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceActiveSacrificeTarget(Assets.CodeBase.View.Controllers.Enemies.Abstract.IGameMonster newValue) {
        var index = 55;
        var component = (Gameplay.Bosses.Midgets.ActiveSacrificeTarget)CreateComponent(index, typeof(Gameplay.Bosses.Midgets.ActiveSacrificeTarget));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveActiveSacrificeTarget() {
        RemoveComponent(55);
        return this;
    }
    // Index 97 is the component that EntityName reads through Affectable when labelling
    // HitDetector and Affectable entries.
    public Gameplay.Components.Affectable affectable { get { return (Gameplay.Components.Affectable)GetComponent(97); } }
    public Assets.CodeBase.Gameplay.Mechanics.IAffectable Affectable { get { return affectable.Value; } }

    public System.Boolean hasAffectable { get { return HasComponent(97); } }

    // A null newValue is stored as given; EntityName's Affectable case then prints "NULL".
    public GameEntity AddAffectable(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 97;
        var component = (Gameplay.Components.Affectable)CreateComponent(index, typeof(Gameplay.Components.Affectable));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAffectable(Assets.CodeBase.Gameplay.Mechanics.IAffectable newValue) {
        var index = 97;
        var component = (Gameplay.Components.Affectable)CreateComponent(index, typeof(Gameplay.Components.Affectable));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAffectable() {
        RemoveComponent(97);
        return this;
    }
    // Index 98 stores a Guid, and AffectableLink at 99 also stores a Guid, so the two differ only
    // by index and must not be swapped.
    public Gameplay.Components.AffectableId affectableId { get { return (Gameplay.Components.AffectableId)GetComponent(98); } }
    public System.Guid AffectableId { get { return affectableId.Value; } }

    public System.Boolean hasAffectableId { get { return HasComponent(98); } }

    // Guid is a value type, so the component holds its own copy of newValue.
    public GameEntity AddAffectableId(System.Guid newValue) {
        var index = 98;
        var component = (Gameplay.Components.AffectableId)CreateComponent(index, typeof(Gameplay.Components.AffectableId));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAffectableId(System.Guid newValue) {
        var index = 98;
        var component = (Gameplay.Components.AffectableId)CreateComponent(index, typeof(Gameplay.Components.AffectableId));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAffectableId() {
        RemoveComponent(98);
        return this;
    }
    public Gameplay.Components.AffectableLink affectableLink { get { return (Gameplay.Components.AffectableLink)GetComponent(99); } }
    public System.Guid AffectableLink { get { return affectableLink.Value; } }

    public System.Boolean hasAffectableLink { get { return HasComponent(99); } }

    public GameEntity AddAffectableLink(System.Guid newValue) {
        var index = 99;
        var component = (Gameplay.Components.AffectableLink)CreateComponent(index, typeof(Gameplay.Components.AffectableLink));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAffectableLink(System.Guid newValue) {
        var index = 99;
        var component = (Gameplay.Components.AffectableLink)CreateComponent(index, typeof(Gameplay.Components.AffectableLink));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAffectableLink() {
        RemoveComponent(99);
        return this;
    }
    // String path at index 100, stored as given with no check for null or empty text.
    public Gameplay.Components.AffectionFxPrefabPath affectionFxPrefabPath { get { return (Gameplay.Components.AffectionFxPrefabPath)GetComponent(100); } }
    public System.String AffectionFxPrefabPath { get { return affectionFxPrefabPath.Value; } }

    public System.Boolean hasAffectionFxPrefabPath { get { return HasComponent(100); } }

    public GameEntity AddAffectionFxPrefabPath(System.String newValue) {
        var index = 100;
        var component = (Gameplay.Components.AffectionFxPrefabPath)CreateComponent(index, typeof(Gameplay.Components.AffectionFxPrefabPath));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAffectionFxPrefabPath(System.String newValue) {
        var index = 100;
        var component = (Gameplay.Components.AffectionFxPrefabPath)CreateComponent(index, typeof(Gameplay.Components.AffectionFxPrefabPath));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAffectionFxPrefabPath() {
        RemoveComponent(100);
        return this;
    }
    // Flag at index 101, following the same add-if-absent, remove-if-present pattern.
    public System.Boolean isAliveUntilEffectUnapplied {
        get { return HasComponent(101); }
        set {
            if (value != isAliveUntilEffectUnapplied) {
                var index = 101;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : aliveUntilEffectUnappliedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // The stored component type is AllyPositionComponent while its value type is
    // Summon.AllyPosition; the cast at index 43 must name the component type.
    public Gameplay.Bosses.Common.AllyPositionComponent allyPosition { get { return (Gameplay.Bosses.Common.AllyPositionComponent)GetComponent(43); } }
    public CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition AllyPosition { get { return allyPosition.Value; } }

    public System.Boolean hasAllyPosition { get { return HasComponent(43); } }

    public GameEntity AddAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition newValue) {
        var index = 43;
        var component = (Gameplay.Bosses.Common.AllyPositionComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.AllyPositionComponent));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAllyPosition(CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition newValue) {
        var index = 43;
        var component = (Gameplay.Bosses.Common.AllyPositionComponent)CreateComponent(index, typeof(Gameplay.Bosses.Common.AllyPositionComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAllyPosition() {
        RemoveComponent(43);
        return this;
    }
    // Index 102 holds an IAppearance reference; ReplaceAppearance installs a freshly obtained
    // component rather than changing the old one's Value.
    public Gameplay.Components.Appearance appearance { get { return (Gameplay.Components.Appearance)GetComponent(102); } }
    public Assets.CodeBase.View.Abstract.IAppearance Appearance { get { return appearance.Value; } }

    public System.Boolean hasAppearance { get { return HasComponent(102); } }

    public GameEntity AddAppearance(Assets.CodeBase.View.Abstract.IAppearance newValue) {
        var index = 102;
        var component = (Gameplay.Components.Appearance)CreateComponent(index, typeof(Gameplay.Components.Appearance));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAppearance(Assets.CodeBase.View.Abstract.IAppearance newValue) {
        var index = 102;
        var component = (Gameplay.Components.Appearance)CreateComponent(index, typeof(Gameplay.Components.Appearance));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAppearance() {
        RemoveComponent(102);
        return this;
    }
    // Index 103 holds an Item; the getter pair below requires hasAscendingItem to be true.
    public Gameplay.Components.AscendingItem ascendingItem { get { return (Gameplay.Components.AscendingItem)GetComponent(103); } }
    public Assets.CodeBase.Gameplay.Mechanics.Items.Item AscendingItem { get { return ascendingItem.Value; } }

    public System.Boolean hasAscendingItem { get { return HasComponent(103); } }

    public GameEntity AddAscendingItem(Assets.CodeBase.Gameplay.Mechanics.Items.Item newValue) {
        var index = 103;
        var component = (Gameplay.Components.AscendingItem)CreateComponent(index, typeof(Gameplay.Components.AscendingItem));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAscendingItem(Assets.CodeBase.Gameplay.Mechanics.Items.Item newValue) {
        var index = 103;
        var component = (Gameplay.Components.AscendingItem)CreateComponent(index, typeof(Gameplay.Components.AscendingItem));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAscendingItem() {
        RemoveComponent(103);
        return this;
    }
    // Flag at index 213, set and cleared like the other flags.
    public System.Boolean isAttackBlocked {
        get { return HasComponent(213); }
        set {
            if (value != isAttackBlocked) {
                var index = 213;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // Index 74 holds projectile parameters, and isAttackProjectileGuaranteed at 75 is a separate
    // flag, so removing one leaves the other in place.
    public Gameplay.Combat.Attacks.AttackProjectile attackProjectile { get { return (Gameplay.Combat.Attacks.AttackProjectile)GetComponent(74); } }
    public CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams AttackProjectile { get { return attackProjectile.Value; } }

    public System.Boolean hasAttackProjectile { get { return HasComponent(74); } }

    public GameEntity AddAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue) {
        var index = 74;
        var component = (Gameplay.Combat.Attacks.AttackProjectile)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackProjectile));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAttackProjectile(CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs.AttackProjectileParams newValue) {
        var index = 74;
        var component = (Gameplay.Combat.Attacks.AttackProjectile)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackProjectile));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAttackProjectile() {
        RemoveComponent(74);
        return this;
    }
    // Flag at index 75, independent of the parameters at 74.
    public System.Boolean isAttackProjectileGuaranteed {
        get { return HasComponent(75); }
        set {
            if (value != isAttackProjectileGuaranteed) {
                var index = 75;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackProjectileGuaranteedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // String path at index 76, with the same add, replace and remove trio as the other string
    // components.
    public Gameplay.Combat.Attacks.AttackSpritesPath attackSpritesPath { get { return (Gameplay.Combat.Attacks.AttackSpritesPath)GetComponent(76); } }
    public System.String AttackSpritesPath { get { return attackSpritesPath.Value; } }

    public System.Boolean hasAttackSpritesPath { get { return HasComponent(76); } }

    public GameEntity AddAttackSpritesPath(System.String newValue) {
        var index = 76;
        var component = (Gameplay.Combat.Attacks.AttackSpritesPath)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackSpritesPath));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceAttackSpritesPath(System.String newValue) {
        var index = 76;
        var component = (Gameplay.Combat.Attacks.AttackSpritesPath)CreateComponent(index, typeof(Gameplay.Combat.Attacks.AttackSpritesPath));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveAttackSpritesPath() {
        RemoveComponent(76);
        return this;
    }
    // Flag at index 217, the highest index in this class.
    public System.Boolean isBlowUpIfLethal {
        get { return HasComponent(217); }
        set {
            if (value != isBlowUpIfLethal) {
                var index = 217;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : blowUpIfLethalComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // isBossAdd (32), isBoss (31) and isBossDependant (33) are three independent flags; setting
    // one never touches the others.
    public System.Boolean isBossAdd {
        get { return HasComponent(32); }
        set {
            if (value != isBossAdd) {
                var index = 32;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bossAddComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // Flag at index 31, with bossComponent as the fallback when the pool is empty.
    public System.Boolean isBoss {
        get { return HasComponent(31); }
        set {
            if (value != isBoss) {
                var index = 31;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bossComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // Flag at index 33, with bossDependantComponent as the fallback when the pool is empty.
    public System.Boolean isBossDependant {
        get { return HasComponent(33); }
        set {
            if (value != isBossDependant) {
                var index = 33;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bossDependantComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    // Index 104 stores a StatBar reference.
    public Gameplay.Components.BuildupBar buildupBar { get { return (Gameplay.Components.BuildupBar)GetComponent(104); } }
    public Assets.CodeBase.View.UI.UIControls.StatBar BuildupBar { get { return buildupBar.Value; } }

    public System.Boolean hasBuildupBar { get { return HasComponent(104); } }

    public GameEntity AddBuildupBar(Assets.CodeBase.View.UI.UIControls.StatBar newValue) {
        var index = 104;
        var component = (Gameplay.Components.BuildupBar)CreateComponent(index, typeof(Gameplay.Components.BuildupBar));
        component.Value = newValue;
        AddComponent(index, component);
        return this;
    }

    public GameEntity ReplaceBuildupBar(Assets.CodeBase.View.UI.UIControls.StatBar newValue) {
        var index = 104;
        var component = (Gameplay.Components.BuildupBar)CreateComponent(index, typeof(Gameplay.Components.BuildupBar));
        component.Value = newValue;
        ReplaceComponent(index, component);
        return this;
    }

    public GameEntity RemoveBuildupBar() {
        RemoveComponent(104);
        return this;
    }
    // Read-only accessors for index 105: the getter casts the component and BuildupDisplay unwraps
    // the controller, and both require hasBuildupDisplay to be true.
    public Gameplay.Components.BuildupDisplay buildupDisplay { get { return (Gameplay.Components.BuildupDisplay)GetComponent(105); } }
    public CodeBase.View.UI.BuildupEffects.BuildupEffectsController BuildupDisplay { get { return buildupDisplay.Value; } }

    // Presence test for index 105, to be checked before either getter above.
    public System.Boolean hasBuildupDisplay { get { return HasComponent(105); } }
}
#pragma warning restore 1591
