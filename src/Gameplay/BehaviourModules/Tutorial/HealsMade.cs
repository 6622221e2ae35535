/*
 * Tutorial-context Entitas component holding a single integer Value.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial]
    public class HealsMade : IComponent
    {
        public int Value;
    }
}
