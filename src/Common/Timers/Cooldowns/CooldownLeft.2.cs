/*
 * Entitas component for Game and Boss entities holding remaining cooldown time, decremented by
 * CooldownSystem.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Common.Timers.Cooldowns
{
    [Game, Boss]
    public class CooldownLeft : IComponent
    {
        public float Value;
    }
}
