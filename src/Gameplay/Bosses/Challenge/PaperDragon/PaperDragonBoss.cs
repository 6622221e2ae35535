/*
 * Game-context flag that marks the Paper Dragon boss entity.
 */
using Entitas;

namespace Gameplay.Bosses.Challenge.PaperDragon
{
    [Game]
    public class PaperDragonBoss : IComponent
    {
    }
}
