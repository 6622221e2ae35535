/*
 * Defines the components of the Item context. Empty classes act as flags, some of them requests
 * picked up by the item systems, while the others carry the Item object, an id, the item's
 * Ascension, a durability spender kind, a step size, and hero walk time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System;
using Assets.CodeBase.Gameplay.Mechanics.Items;

namespace Gameplay.EffectProcessing.Items
{
    [Item] public class ItemComponent : IComponent { public Assets.CodeBase.Gameplay.Mechanics.Items.Item Value; }
    [Item] public class EquippedRequest : IComponent {}
    [Item] public class UnequippedRequest : IComponent {}
    [Item] public class Id : IComponent { public Guid Value; }
    /// <summary>
    /// With the Cleanup attribute, the generated cleanup systems destroy any item entity that
    /// carries this flag, which is how request and trigger entities are retired.
    /// </summary>
    [Item, Cleanup(CleanupMode.DestroyEntity)]
    public class Destructed : IComponent {}
    [Item] public class DurabilityRollRequest : IComponent {}
    [Item] public class AscensionResolveRequest : IComponent {}
    [Item] public class BonusDisplayRefreshRequest : IComponent {}
    [Item] public class LeveledUp : IComponent {}
    [Item] public class Broken : IComponent {}
    [Item] public class RequestItemRefresh : IComponent {}
    [Item] public class AscensionComponent : IComponent { public Ascension Value; }
    /// <summary>
    /// This names the kind of action that wears an item down, such as blocking, parrying, walking
    /// or damage dealt and received.
    /// </summary>
    [Item] public class DurabilitySpender : IComponent { public Gameplay.EffectProcessing.Items.ItemAscension.ItemDurabilitySpender Value; }
    [Item] public class DurabilityStep : IComponent { public float Value; }
    [Item] public class HeroWalkTime : IComponent { public float Value; }
}
