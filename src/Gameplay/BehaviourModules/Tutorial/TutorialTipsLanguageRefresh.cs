/*
 * Field-less flag component declared for both the tutorial and game contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial] [Game]
    public class TutorialTipsLanguageRefresh : IComponent
    {

    }
}
