/*
 * Hides the target object instead of showing it when the player enters.
 */
namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    public class DeactivateOnPlayerEnter : ActivateOnPlayerEnter
    {
        protected override void Activate() => 
            Target.SetActive(false);
    }
}
