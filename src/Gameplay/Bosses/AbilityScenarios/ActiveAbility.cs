/*
 * Boss-context flag. While any entity carries it, no new ability request is made.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Bosses.AbilityScenarios
{
    [Boss]
    public class ActiveAbility : IComponent {}
}
