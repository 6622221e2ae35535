/*
 * Tutorial-context Entitas component holding an integer Value. TutorialRunnerPart2 destroys
 * entities that carry it.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial]
    public class BlocksMade : IComponent
    {
        public int Value;
    }
}
