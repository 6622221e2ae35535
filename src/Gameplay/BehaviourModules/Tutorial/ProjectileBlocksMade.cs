/*
 * Tutorial-context Entitas component holding a single integer Value.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial]
    public class ProjectileBlocksMade : IComponent
    {
        public int Value;
    }
}
