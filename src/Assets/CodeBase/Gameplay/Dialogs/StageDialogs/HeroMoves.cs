/*
 * Pairs a MoveDirection from the player input commands with a duration, as data for a dialog step
 * about the hero.
 */
using Assets.CodeBase.View.PlayerInput.Commands;

namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class HeroMoves
    {
        public float Duration;
        public MoveDirection MoveDirection;

        public HeroMoves(MoveDirection moveDirection, float duration)
        {
            MoveDirection = moveDirection;
            Duration = duration;
        }
    }
}
