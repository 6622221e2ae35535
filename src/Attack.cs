/*
 * Declares the components of the Entitas Attack context. Components marked Unique (the origin,
 * attribute, attribute source, area result, asset paths, cast flag and delay) may sit on at most
 * one attack entity at a time, while the rest describe each attack separately. List-typed fields
 * hold a reference, so changing a list's contents in place calls no Replace and raises no event.
 */
using UnityEngine;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Attack, Unique]
public sealed class AttackOriginComponent : IComponent
{
    public LevelPoint Value;
}

[Attack]
public sealed class AttackIdComponent : IComponent
{
	public uint Value;
}

[Attack, Event(EventTarget.Self, EventType.Added)]
public sealed class AttackTargetComponent : IComponent
{
    public Unit Value;
}

[Attack, Unique]
public class AttackAttributeComponent : IComponent
{
	public AttackAttribute Value;
}

[Attack, Unique]
public sealed class AttributeSourceComponent : IComponent
{
	public GameEntity provider;
}


[Attack, Unique]
public sealed class AreaOfEffectResultComponent : IComponent
{
    public bool Value;
}

[Attack, Unique]
public sealed class AssetPathsComponent : IComponent
{
    public List<string> Value;
}

/// <summary>
/// The generated cleanup system removes this flag whenever cleanup systems run, normally once per
/// frame, so it marks a cast only until that point.
/// </summary>
[Attack, Cleanup(CleanupMode.RemoveComponent), Unique]
public sealed class AttackCastComponent : IComponent
{
}

[Attack, Event(EventTarget.Self, EventType.Added)]
public sealed class AttackCategoryComponent : IComponent
{
	public AttackCategory Value;
}

[Attack]
[Event(EventTarget.Self, EventType.Added), Event(EventTarget.Self, EventType.Removed)]
public sealed class AttackDestructedComponent : IComponent
{
}

[Attack, Unique]
public sealed class AttackDelayComponent : IComponent
{
	public float delay;
}

[Attack]
public sealed class AttackDirectionComponent : IComponent
{
    public Vector3 Value;
}

[Attack]
public sealed class AttackPrototypeComponent : IComponent
{
    public AttackPrototype Value;
}

[Attack]
[Event(EventTarget.Self, EventType.Added), Event(EventTarget.Self, EventType.Removed)]
public sealed class PromiseHandlesComponent : IComponent
{
    public List<PromiseHandle> Value;
}
