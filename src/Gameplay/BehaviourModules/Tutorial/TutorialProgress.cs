/*
 * Field-less tutorial flag component that StartTutorial sets.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial]
    public class TutorialProgress : IComponent
    {
    }
}
