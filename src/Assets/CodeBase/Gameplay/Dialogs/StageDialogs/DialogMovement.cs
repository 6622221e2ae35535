/*
 * Describes one dialog movement: target position, duration, pause before starting, LeanTween
 * easing type and a wait-to-end flag, all given at construction.
 */
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class DialogMovement
    {
        public Vector3 To;
        public float Time;
        public float PauseBefore;
        public LeanTweenType Ease;
        public bool WaitToEnd;

        public DialogMovement(Vector3 to, float time, float pauseBefore, LeanTweenType ease, bool waitToEnd)
        {
            To = to;
            Time = time;
            PauseBefore = pauseBefore;
            Ease = ease;
            WaitToEnd = waitToEnd;
        }
    }
}
