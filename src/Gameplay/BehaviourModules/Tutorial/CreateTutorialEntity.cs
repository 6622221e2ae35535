/*
 * Creates a bare entity in the shared tutorial context. Callers such as StartTutorial add its
 * components afterwards.
 */
using Gameplay.BehaviourModules.Tutorial;

namespace Gameplay.BehaviourModules.Tutorial
{
    public class CreateTutorialEntity
    {
        public static TutorialEntity Empty()
        {
            var entity = Contexts.sharedInstance.tutorial.CreateEntity();
            return entity;
        }
    }
}
