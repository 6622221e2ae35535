/*
 * Entitas flag component marking Game and Boss entities whose cooldown has finished.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
    [Game, Boss]
    public class CooldownUp : IComponent
    {
    }
}
