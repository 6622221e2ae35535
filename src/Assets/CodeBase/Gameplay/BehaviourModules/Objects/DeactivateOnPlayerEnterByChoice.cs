/*
 * Hides the target on player entry, but only under the base's choice logic.
 */
namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    public class DeactivateOnPlayerEnterByChoice : ActivateOnPlayerEnterByChoice
    {
        protected override void Activate() =>
            Target.SetActive(false);
    }
}
