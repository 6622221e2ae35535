/*
 * OnSwitchAction has no zero member, so an unset field holds an unnamed value; SwitchState
 * defaults to Up.
 */
namespace Gameplay.BehaviourModules.Objects.Switches
{
    public enum OnSwitchAction
    {
        None = -1,
        Run = 1,
        Stop = 2,
    }

    public enum SwitchState
    {
        Up,
        Down
    }
}
