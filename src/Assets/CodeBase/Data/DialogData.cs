/*
 * Declares an empty data class with no fields or members.
 */
namespace Assets.CodeBase.Data
{
    public class DialogData
    {
    }
}
