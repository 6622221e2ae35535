/*
 * ParryComponent is matched in the effect context as EffectMatcher.Parry. The unique
 * ParryAttributes and ParrySpamFactor components give the game context one entity that holds the
 * parry tuning values.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Parry
{
    [Effect]
    public class ParryComponent : IComponent
    {
    }

    public class Parrying : IComponent
    {
    }

    public class ParryTarget : IComponent
    {
        public IAffectable Value;
    }

    public class StaggeredComponent : IComponent
    {
    }

    public class DisabledForRiposte : IComponent
    {
    }

    public class StartParryRequest : IComponent
    {
    }

    [Unique]
    public class ParryAttributes : IComponent
    {
    }
    
    /// <summary>
    /// Length in seconds. It is the base value on the attributes entity and the scaled length on
    /// each parry request.
    /// </summary>
    public class ParryWindow : IComponent
    {
        public float Value;
    }

    [Unique]
    public class ParrySpamFactor : IComponent
    {
        public float Value;
    }
}
