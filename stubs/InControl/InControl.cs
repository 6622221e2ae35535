// Plain stand-in for InControl (input actions and devices): keeps bindings, reads no device; actions are up until a caller presses them.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public enum Key
    {
        None,
        A,
        C,
        D,
        E,
        Q,
        R,
        W,
        Key1,
        Key2,
        Key3,
        Key4,
        Space,
        Alt
    }

    public enum Mouse
    {
        None,
        LeftButton,
        RightButton
    }

    public enum InputControlType
    {
        None,
        LeftStickLeft,
        LeftStickRight,
        RightStickButton,
        DPadUp,
        DPadDown,
        DPadLeft,
        DPadRight,
        LeftTrigger,
        RightTrigger,
        LeftBumper,
        RightBumper,
        Action1,
        Action2,
        Action3,
        Action4
    }

    public enum InputDeviceClass
    {
        Unknown,
        Keyboard,
        Mouse,
        Controller
    }

    public abstract class BindingSource
    {
    }

    public class KeyBindingSource : BindingSource
    {
        public readonly Key Key;

        public KeyBindingSource(Key key)
        {
            Key = key;
        }
    }

    public class MouseBindingSource : BindingSource
    {
        public readonly Mouse Control;

        public MouseBindingSource(Mouse control)
        {
            Control = control;
        }
    }

    public class DeviceBindingSource : BindingSource
    {
        public readonly InputControlType Control;

        public DeviceBindingSource(InputControlType control)
        {
            Control = control;
        }
    }

    public class PlayerAction
    {
        private readonly List<BindingSource> _bindings = new List<BindingSource>();

        public PlayerAction(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsPressed { get; set; }
        public bool WasPressed { get; set; }
        public bool WasReleased { get; set; }

        public void AddDefaultBinding(Key key) => AddBinding(new KeyBindingSource(key));

        public void AddDefaultBinding(Mouse control) => AddBinding(new MouseBindingSource(control));

        public bool AddBinding(BindingSource binding)
        {
            if (binding == null || _bindings.Contains(binding))
                return false;
            _bindings.Add(binding);
            return true;
        }

        public static implicit operator bool(PlayerAction action) => action != null && action.IsPressed;
    }

    public abstract class PlayerActionSet
    {
        private readonly List<PlayerAction> _actions = new List<PlayerAction>();

        public InputDeviceClass LastDeviceClass { get; set; } = InputDeviceClass.Keyboard;

        protected PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name);
            _actions.Add(action);
            return action;
        }
    }

    public class TwoAxisInputControl
    {
        public Vector2 Vector { get; set; }
    }

    public class InputDevice
    {
        public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl();
    }

    public static class InputManager
    {
        public static InputDevice ActiveDevice { get; } = new InputDevice();
    }

    // Marks a type to be kept by the linker (a marker).
    public sealed class PreserveAttribute : System.Attribute
    {
    }
}
