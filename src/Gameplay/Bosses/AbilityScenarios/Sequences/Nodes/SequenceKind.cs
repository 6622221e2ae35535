/*
 * Three sequence kinds; BaseSequence is zero, the default.
 */
namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    public enum SequenceKind
    {
        BaseSequence,
        Trigger,
        Parallel
    }
}
