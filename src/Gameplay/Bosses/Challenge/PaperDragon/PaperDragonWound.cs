/*
 * Game-context flag set on wound minions spawned where eyes died.
 */
using Entitas;

namespace Gameplay.Bosses.Challenge.PaperDragon
{
    [Game]
    public class PaperDragonWound : IComponent
    {
    }
}
