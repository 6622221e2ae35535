/*
 * Enum of cinematics with explicit values; Unknown is zero, the default for unset fields.
 */
namespace CodeBase.View.UI.Cinematics
{
    public enum CinematicId
    {
        Unknown = 0,
        Intro = 1,
        TheEscape = 2,
        CrowRescue = 3,
        SolutionExplosion = 4,
        TheGoodEnding = 5,
        TheBadEnding = 6,
    }
}
