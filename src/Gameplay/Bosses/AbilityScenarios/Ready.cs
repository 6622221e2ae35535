/*
 * Data-less flag component registered in the boss context.
 */
using Entitas;

namespace Gameplay.Bosses.AbilityScenarios
{
    [Boss]
    public class Ready : IComponent {}
}
