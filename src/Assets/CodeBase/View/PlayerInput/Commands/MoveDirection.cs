/*
 * Back is -1, so the values are signed: Back, None and Forward sort as -1, 0 and 1.
 */
namespace Assets.CodeBase.View.PlayerInput.Commands
{
    public enum MoveDirection
    {
        None = 0, Forward = 1, Back = -1
    }
}
