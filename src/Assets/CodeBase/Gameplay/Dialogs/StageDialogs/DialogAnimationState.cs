/*
 * Pairs an animation index with an enter flag that defaults to true when omitted.
 */
namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class DialogAnimationState
    {
        public int Index;
        public bool IsEnter;

        public DialogAnimationState(int index, bool enter = true)
        {
            Index = index;
            IsEnter = enter;
        }
    }
}
