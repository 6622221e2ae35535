/*
 * Sets where auto-target attacks aim: Head, which is 0 and the default, or Body at 1.
 */
namespace CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks
{
    public enum AutoTargetAiming
    {
        Head = 0,
        Body = 1
    }
}
