/*
 * Unique component holding a Transform reference, exposed as GameEntity.DefencePivotTransform.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
  [Game] [Unique] public class DefencePivotTransform : IComponent { public UnityEngine.Transform Value; }
}
