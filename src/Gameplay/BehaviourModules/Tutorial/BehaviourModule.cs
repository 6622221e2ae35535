/*
 * Declares the Tutorial-context components: integer counters, a TutorialDialogController
 * reference, a DialogScenarioId, and three field-less flags. The Tutorial attribute places each in
 * that context, where TutorialEntity reaches them by a fixed index.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using View.Controllers.StageDialogs.Tutorial;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial] public class Dialog      : IComponent  { public TutorialDialogController Value; }
    [Tutorial] public class ScenarioId  : IComponent  { public DialogScenarioId Value; }
    [Tutorial] public class BlocksMade  : IComponent  { public int Value; }
    [Tutorial] public class FastStrikesMade  : IComponent  { public int Value; }
    [Tutorial] public class StrongStrikesMade  : IComponent  { public int Value; }
    [Tutorial] public class ParriesMade  : IComponent  { public int Value; }
    [Tutorial] public class RipostesMade  : IComponent  { public int Value; }
    [Tutorial] public class DodgeSpellUsed  : IComponent  { public int Value; }
    [Tutorial] public class ProjectileBlocksMade  : IComponent  { public int Value; }
    [Tutorial] public class HealsMade  : IComponent  { public int Value; }
    /// <summary>
    /// Components without fields act as flags: an entity either has one or not, and TutorialEntity
    /// exposes each as a bool property.
    /// </summary>
    [Tutorial] public class StackingBleed  : IComponent  { }
    [Tutorial] public class TutorialProgress  : IComponent  { }
    [Tutorial] public class TutorialTipsLanguageRefresh  : IComponent  { }
}
