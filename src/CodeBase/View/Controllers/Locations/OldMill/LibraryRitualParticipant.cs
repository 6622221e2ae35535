/*
 * Enum of the three participant kinds; Hero is the default zero.
 */
namespace CodeBase.View.Controllers.Locations.OldMill
{
    public enum LibraryRitualParticipant
    {
        Hero,
        Raven,
        Untransformed
    }
}
