/*
 * Dialog step data pairing an animation index with a WaitToEnd flag, both set at construction.
 */
namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class DialogAnimation
    {
        public int Index;
        public bool WaitToEnd;

        public DialogAnimation(int index, bool waitToEnd)
        {
            Index = index;
            WaitToEnd = waitToEnd;
        }
    }
}
