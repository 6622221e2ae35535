/*
 * Entitas component for Game and Boss entities storing a float duration value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
    [Game, Boss]
    public class CooldownDuration : IComponent
    {
        public float Value;
    }
}
