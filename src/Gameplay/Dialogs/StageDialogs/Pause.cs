/*
 * Pause settings for a dialog step: a length, a skip lock, and an ignore-dialog-speed flag that
 * the constructor leaves false.
 */
using Zenject;

namespace Gameplay.Dialogs.StageDialogs
{
    [NoReflectionBaking]
    public class Pause
    {
        public float Length;
        public bool Unskippable;
        public bool IgnoresDialogSpeed;

        public Pause(float length, bool unskippable = false)
        {
            Length = length;
            Unskippable = unskippable;
        }
    }
}
