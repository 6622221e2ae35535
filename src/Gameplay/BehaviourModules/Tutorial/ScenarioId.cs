/*
 * Tutorial-context Entitas component holding a DialogScenarioId.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.BehaviourModules.Tutorial
{
    [Tutorial]
    public class ScenarioId : Entitas.IComponent
    {
        public DialogScenarioId Value;
    }
}
