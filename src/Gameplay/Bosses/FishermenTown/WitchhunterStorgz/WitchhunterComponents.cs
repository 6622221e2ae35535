/*
 * Declares the Boss-context flag component that marks the Witchhunter's ultimate sword ability
 * entity.
 */
using Entitas;

namespace Gameplay.Bosses.FishermenTown.WitchhunterStorgz
{
    public class WitchhunterComponents
    {
        [Boss]
        public class UltimateSwordAbility : IComponent
        {
        }
    }
}
