/*
 * Guid component with a non-unique index, so one value can return many entities.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
    public class AffectableLink : IComponent
    {
        [EntityIndex]
        public Guid Value;
    }
}
