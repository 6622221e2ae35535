/*
 * Tutorial-context Entitas component holding a reference to a TutorialDialogController.
 */
using Entitas.CodeGeneration.Attributes;
using View.Controllers.StageDialogs.Tutorial;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial]
    public class Dialog : Entitas.IComponent
    {
        public TutorialDialogController Value;
    }
}
