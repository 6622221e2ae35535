/*
 * Prisoner outcome enum; NonSeen is zero, so an unset state reads as unseen.
 */
namespace Data.Knowledge.Dungeons
{
    public enum MidgetPrisonerState
    {
        NonSeen = 0,
        Killed = 1,
        Freed = 2,
    }
}
