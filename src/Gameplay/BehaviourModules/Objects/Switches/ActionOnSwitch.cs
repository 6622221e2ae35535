/*
 * Serializable pair of a switch state and the action to run for it.
 */
using System;

namespace Gameplay.BehaviourModules.Objects.Switches
{

    [Serializable]
    public class ActionOnSwitch
    {
        public SwitchState SwitchState;
        public OnSwitchAction Action;
    }
}
