/*
 * Flips the sibling Switch each time this component is enabled, including when the object first
 * activates.
 */
using Gameplay.BehaviourModules.Objects.Switches;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Switches
{
    [RequireComponent(typeof(Switch))]
    public class ToggleSwitchOnEnable : MonoBehaviour
    {
        private void OnEnable() =>
            GetComponent<Switch>().ToggleSwitch();
    }
}
