/*
 * Guid component with a primary index, so each value identifies one entity.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
    public class AffectableId : IComponent
    {
        [PrimaryEntityIndex]
        public Guid Value;
    }
}
