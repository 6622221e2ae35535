/*
 * Boss-context marker component that carries no data.
 */
using Entitas;

namespace Gameplay.Bosses.AbilityScenarios
{
    [Boss]
    public class Parallel : IComponent {}
}
