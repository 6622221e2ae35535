/*
 * The target visibility for an actor, plus whether to lerp opacity; DialogLine.ToString reads
 * Visible as appears or disappears.
 */
namespace Gameplay.Dialogs.StageDialogs
{
    public class VisibleOnStage
    {
        public bool LerpOpacity;
        public bool Visible;

        public VisibleOnStage(bool visible, bool lerpOpacity)
        {
            Visible = visible;
            LerpOpacity = lerpOpacity;
        }
    }
}
