/*
 * Unique component storing a Vector2, copied by value into and out of GameEntity.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components{
  [Game] [Unique] public class DefencePivotScreenPosition : IComponent { public Vector2 Value; }
}
