/*
 * Unique data-less flag, toggled through GameEntity.isCameraShake.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
    [Game][Unique] public class CameraShake : IComponent { }
}
