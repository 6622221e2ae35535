/*
 * Game-context flag set on each dragon eye's minion entity.
 */
using Entitas;

namespace Gameplay.Bosses.Challenge.PaperDragon
{
    [Game]
    public class PaperDragonEye : IComponent
    {
    }
}
