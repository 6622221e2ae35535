/*
 * Declares the data components of the Entitas Affection context, which the code generator turns
 * into typed accessors on AffectionEntity and into the index table that AffectionMatcher reads.
 * Components with no fields are flags: their presence alone carries the state. Components with
 * fields are replaced as a whole, so changing one field means passing every field again. Several
 * components link an affection entity to entities of other contexts (attacks, spells, area
 * effects) or to another affection entity, and Event attributes make the generator emit listener
 * interfaces that are notified when the marked component is added, replaced or removed.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Unique lets at most one entity in the Affection context carry this ID at a time, and the
/// generator reaches it through context-level accessors instead of a group.
/// </summary>
[Affection, Unique]
public sealed class AffectionIdComponent : IComponent
{
	public uint ID;
}




/// <summary>
/// Also unique, so the generated context setter throws if another entity already holds this
/// component.
/// </summary>
[Affection, Unique]
public sealed class AnimationStopComponent : IComponent
{
	public int Value;
}


[Affection]
public sealed class AoeAffectionLinkComponent : IComponent
{
    /// <summary>
    /// Holds a reference to an entity in the Aoe context; an entity holds at most one component of
    /// each type, so one affection entity links to one area effect only.
    /// </summary>
    public AoeEntity target;
}

[Affection]
public sealed class AppliedEffectComponent : IComponent
{
	public int Value;
}

/// <summary>
/// Links an affection entity to its attack; several affection entities may link to the same
/// attack, like the per-effect links EffectLink and AoeAffectionLink.
/// </summary>
[Affection]
public sealed class AttackLinkComponent : IComponent
{
	public AttackEntity target;
}

/// <summary>
/// The Event attribute with no type given defaults to Added, so listeners hear when this flag is
/// set, not when it is cleared.
/// </summary>
[Affection]
[Event(EventTarget.Self)]
public sealed class BlockedComponent : IComponent
{
}


[Affection]
[Event(EventTarget.Self)]
public sealed class BlowUpIfLethalComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self)]
public sealed class CategoryComponent : IComponent
{
	public AffectionCategory Value;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class CooldownChangeComponent : IComponent
{
	public Character target;
	public float secondsToAdd;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class CooldownResetComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self)]
[Event(EventTarget.Self, EventType.Added)]
public sealed class DamageDealtComponent : IComponent
{
	public float value;
}

[Affection]
public sealed class DelayComponent : IComponent
{
	public float secondsLeft;
}
[Affection]
public sealed class DelayDurationComponent : IComponent
{
	public float duration;
}
[Affection]
public sealed class DelayedActionComponent : IComponent
{
	public Programs.Program program;
}
[Affection]
public sealed class FrameDelayComponent : IComponent
{
	public int framesLeft;
}

/// <summary>
/// Both Added and Removed events are declared, so listeners are told when the entity becomes
/// destructed and again if the flag is taken off.
/// </summary>
[Affection]
[Event(EventTarget.Self, EventType.Added), Event(EventTarget.Self, EventType.Removed)]
public sealed class DestructedComponent : IComponent
{
}

/// <summary>
/// The four fields travel together: the generated Replace call takes element, damage and both
/// booleans, so updating damage alone still means passing the current element and flags.
/// </summary>
[Affection]
[Event(EventTarget.Self), Event(EventTarget.Self, EventType.Added)]
public sealed class EffectDamageComponent : IComponent
{
	public Element element;
	public float damage;
	public bool isLethal;
	public bool isHealing;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class EffectImmuneComponent : IComponent
{
	public bool Value;
}

[Affection]
public sealed class EffectLinkComponent : IComponent
{
	public AffectionEntity target;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class EffectValueComponent : IComponent
{
	public float value;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class ElectricComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class ElementComponent : IComponent
{
	public Element Value;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class HealedComponent : IComponent
{
}


[Affection]
[Event(EventTarget.Self)]
public sealed class IgnoredComponent : IComponent
{
}


[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class ImmortalityComponent : IComponent
{
	public int duration;
	/// <summary>
	/// Despite the field name, this holds a GameObject reference, not a path string;
	/// FxPrefabPathComponent is the same, and SoundFxPathComponent holds an AudioClip.
	/// </summary>
	public GameObject particlePrefabPath;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class ImmunityIgnoredComponent : IComponent
{
}


[Affection]
[Event(EventTarget.Self)]
public sealed class InvulnerableComponent : IComponent
{
}

[Affection]
public sealed class ItemIdComponent : IComponent
{
	public uint Value;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class KindComponent : IComponent
{
	public AffectionKind Value;
}


[Affection]
[Event(EventTarget.Self)]
public sealed class MutedSoundsComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class NextHitModifierComponent : IComponent
{
	public int value;
}

[Affection]
public sealed class OriginComponent : IComponent
{
    public Unit Origin;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class ParryHintComponent : IComponent
{
}

[Affection]
public sealed class FxPrefabPathComponent : IComponent
{
    public GameObject Value;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class PercentageComponent : IComponent
{
    public bool isPercentage;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class ProcessingFinishedComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class ProducerComponent : IComponent
{
    public Unit Value;
}

[Affection]
public sealed class PromiseHandleComponent : IComponent
{
    public PromiseHandle Provider;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class PrototypeComponent : IComponent
{
    public AffectionPrototype Value;
}

[Affection]
[Event(EventTarget.Self)]
public class PureComponent : IComponent
{
}

[Affection]
public sealed class RageComponent : IComponent
{
    public int Value;
}

/// <summary>
/// The default Added event and a Removed event are both declared, so listeners react when a
/// recalculation is requested and again when the request is cleared.
/// </summary>
[Affection]
[Event(EventTarget.Self), Event(EventTarget.Self, EventType.Removed)]
public sealed class RequestStatRecalculateComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class SecondaryValueComponent : IComponent
{
    public float value;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class SetBonusComponent : IComponent
{
    public SetBonus Value;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class SilenceComponent : IComponent
{
}

[Affection]
public sealed class SoundFxPathComponent : IComponent
{
    public AudioClip Value;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class SpawningNewSupressedComponent : IComponent
{
}

[Affection]
public sealed class SpellLinkComponent : IComponent
{
    public SpellEntity target;
}

[Affection]
[Event(EventTarget.Self)]
public sealed class StaminaRestoredComponent : IComponent
{
}


[Affection]
[Event(EventTarget.Self)]
public sealed class StatChangedComponent : IComponent
{
    /// <summary>
    /// Addition, Multiplicator and Stat are replaced together, so changing one stat's figures needs
    /// a fresh StatChanged value carrying all three fields.
    /// </summary>
    public float Addition;
    public float Multiplicator;
    public Stat Stat;
}


[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class StunComponent : IComponent
{
	public float duration;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class TargetComponent : IComponent
{
    public Unit target;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class UniqueComponent : IComponent
{
    /// <summary>
    /// Value is a uint identifier and shouldReplaceOnConflict a per-entity flag. This component has
    /// nothing to do with the Unique attribute, which limits a component to one entity per context
    /// and is not applied here.
    /// </summary>
    public bool shouldReplaceOnConflict;
    public uint Value;
}

[Affection]
[Event(EventTarget.Self, EventType.Added)]
public sealed class ValueHiddenComponent : IComponent
{
}

[Affection]
[Event(EventTarget.Self)]
public sealed class WorldPositionComponent : IComponent
{
    public Vector3 Value;
}
