/*
 * Holds how long a dialog blackout stage lasts, defaulting to 0.3 seconds when built without a
 * duration.
 */
namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class BlackoutStage
    {
        public float Duration;
        private const float DefaultBlackout = 0.3f;

        public BlackoutStage(float duration)
        {
            Duration = duration;
        }

        public BlackoutStage()
        {
            Duration = DefaultBlackout;
        }
    }
}
