/*
 * Sets whether a move's position is set by the system (0, the default) or taken from the cursor
 * (1).
 */
namespace CodeBase.Gameplay.WeaponMoveSets
{
    public enum MovePositioning
    {
        SystemSet=0, CursorPos=1
    }
}
