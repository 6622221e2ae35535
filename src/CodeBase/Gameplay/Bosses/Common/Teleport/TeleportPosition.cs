/*
 * Right is 0 and therefore the default side; Left is 1.
 */
namespace CodeBase.Gameplay.Bosses.Common.Teleport
{
    public enum TeleportPosition
    {
        Right = 0,
        Left = 1
    }
}
