/*
 * Entitas components: two Game-context values, a float and an int, and one Boss-context flag for
 * the beamed attacks ability.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince
{
    [Game]
    public class DrainedLife : IComponent
    {
        public float Value;
    }

    [Game]
    public class SacrificeCount : IComponent
    {
        public int Value;
    }

    [Boss]
    public class LeechPrinceBeamedAttacksAbility : IComponent
    {
    }
}
