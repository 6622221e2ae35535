/*
 * Defines a Unity asset that maps each player action to an InControl control. The actions are
 * movement, attack, shield, dodge, four skills, four items, rubber mode and targeting. The field
 * initializers supply the defaults, and each asset can change them in the Inspector.
 */
using InControl;
using UnityEngine;

namespace Infrastructure.InputService
{
    /// <summary>
    /// Adds an editor menu entry that creates this asset, with the field initializers below as its
    /// starting values.
    /// </summary>
    [CreateAssetMenu(menuName = "Input/InputActionSetSettings", fileName = "InputActionSetSettings")]
    public class InputActionSetSettings : ScriptableObject
    {
        public InputControlType MoveRight = InputControlType.LeftStickRight;
        public InputControlType MoveLeft = InputControlType.LeftStickLeft;
        public InputControlType Attack = InputControlType.Action1;
        public InputControlType Shield = InputControlType.Action2;
        public InputControlType Dodge = InputControlType.RightTrigger;
        public InputControlType Skill1 = InputControlType.LeftTrigger;
        public InputControlType Skill2 = InputControlType.LeftBumper;
        public InputControlType Skill3 = InputControlType.Action3;
        public InputControlType Skill4 = InputControlType.Action4;
        public InputControlType Item1 = InputControlType.DPadUp;
        /// <summary>
        /// Item2 and Item4 have no initializer, so they start at the enum's default value.
        /// </summary>
        public InputControlType Item2;
        public InputControlType Item3 = InputControlType.DPadDown;
        public InputControlType Item4;
        public InputControlType RubberMode = InputControlType.RightBumper;
        public InputControlType LockTarget = InputControlType.RightStickButton;
        public InputControlType SwitchTargetRight = InputControlType.DPadRight;
        public InputControlType SwitchTargetLeft = InputControlType.DPadLeft;
    }
}
