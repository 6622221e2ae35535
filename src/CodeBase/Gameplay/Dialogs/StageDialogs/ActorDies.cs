/*
 * Dialog stage data marking an actor's death and whether the actor blows up.
 */
namespace CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class ActorDies
    {
        public bool BlowsUp;
    }
}
