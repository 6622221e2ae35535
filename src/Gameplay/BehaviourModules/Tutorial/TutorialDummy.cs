/*
 * Field-less game-context flag component that CombatDummy sets on its minion entity.
 */
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Game]
    public class TutorialDummy : Entitas.IComponent
    {
        
    }
}
