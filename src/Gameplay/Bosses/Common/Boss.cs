/*
 * Declares Boss-context Entitas components: five empty flag components that mark which kind of
 * ability an entity is, one component that carries the ApplyEffectTarget for effect abilities, and
 * one integer Index.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Entitas;
using UnityEngine;
using ApplyEffectTarget = CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes.ApplyEffectTarget;

namespace Gameplay.Bosses.Common
{
    [Boss]
    public class ThrowProjectileAbility : IComponent
    {
    }

    [Boss]
    public class AttackAbility : IComponent
    {
    }

    [Boss]
    public class ApplyEffectAbility : IComponent
    {
    }

    [Boss]
    public class ApplyEffectOnCastPointAbility : IComponent
    {
    }

    [Boss]
    public class ApplyEffectOnAbility : IComponent
    {
    }

    [Boss]
    public class ApplyEffectTargetComponent : IComponent
    {
        /// <summary>
        /// Entitas code generation turns empty component classes into boolean flags such as
        /// isAttackAbility, which WitchhunterBehaviour sets on its ability entities.
        /// </summary>
        public ApplyEffectTarget Value;
    }

    [Boss]
    public class Index : IComponent
    {
        public int Value;
    }
}
