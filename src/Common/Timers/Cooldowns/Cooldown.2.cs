/*
 * Entitas component for Game and Boss entities holding the full cooldown length.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
    [Game, Boss]
    public class Cooldown : IComponent
    {
        public float Value;
    }
}
