/*
 * Set up with an AbilitySequenceGraph and an owner through Initialize, then hands out AbilityNode
 * values from Next and NextParallel, and has an Interrupt call.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;

namespace Gameplay.Bosses.AbilityScenarios.Sequences
{
    public interface IAbilitySequenceGenerator
    {
        void Initialize(AbilitySequenceGraph sequences, IAffectable owner);
        AbilityNode Next();
        void Interrupt();
        AbilityNode NextParallel();
    }
}
