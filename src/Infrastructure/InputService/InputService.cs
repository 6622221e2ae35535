/*
 * Wraps an InControl action set for the rest of the game. Awake builds the set, adds keyboard and
 * mouse defaults, then adds controller bindings from a settings asset under Resources. The
 * properties read per-frame action state. WarpedMousePosition returns the stick-driven cursor
 * position that InputStickCursor writes while a controller is the last device used.
 */
using Infrastructure.InputService;
using Infrastructure.Services;
using InControl;
using RSG;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Zenject;
using Key = InControl.Key;
using Mouse = InControl.Mouse;

namespace Infrastructure.InputService
{
  public class InputService : MonoBehaviour
  {
    private const string ActionSetPath = "Common/Input/InputActionSetSettings";
    private const string VibrationPresetsPath = "Common/Input/VibrationPresets";

    /// <summary>
    /// Created in Awake, so any property read before Awake runs finds no action set.
    /// </summary>
    private InputActionsSet _inputActionsSet;
    private Dictionary<VibrationType, Vibration[]> _vibrationPresets;
    /// <summary>
    /// Last cursor position written through the WarpedMousePosition setter by
    /// InputStickCursor.SetCursorPosition.
    /// </summary>
    private Vector2 _warpedPosition;

    /// <summary>
    /// Defaults are added first and the settings bindings after; both go onto the same actions, so
    /// keyboard, mouse and controller input each trigger them.
    /// </summary>
    private void Awake()
    {
      _inputActionsSet = new InputActionsSet();

      AddDefaultBindings();
      AddBindingsFromSettings();
    }

    /// <summary>
    /// Relies on PlayerAction's implicit conversion to bool, which reads whether the action is
    /// currently held.
    /// </summary>
    public bool MoveRight => _inputActionsSet.MoveRight;
    public bool MoveLeft => _inputActionsSet.MoveLeft;

    /// <summary>
    /// WasPressed is true only on the frame the action goes down, WasReleased only on the frame it
    /// goes up, and IsPressed on every frame it is held. The same pattern repeats for Shield,
    /// skills and items.
    /// </summary>
    public bool GetAttackButtonDown => _inputActionsSet.Attack.WasPressed;
    public bool GetAttackButtonUp => _inputActionsSet.Attack.WasReleased;
    public bool GetAttackButton => _inputActionsSet.Attack.IsPressed;

    public bool GetShieldButtonDown => _inputActionsSet.Shield.WasPressed;
    public bool GetShieldButtonUp => _inputActionsSet.Shield.WasReleased;
    public bool GetShieldButton => _inputActionsSet.Shield.IsPressed;

    /// <summary>
    /// Dodge exposes only the press-down moment.
    /// </summary>
    public bool GetDodgeButtonDown => _inputActionsSet.Dodge.WasPressed;

    /// <summary>
    /// Unity's legacy Input.mousePosition, with its z dropped in the conversion to Vector2.
    /// </summary>
    public Vector2 MousePosition => Input.mousePosition;

    public Vector2 WarpedMousePosition
    {
      get
      {
        // When the last device used was a keyboard or mouse, the real mouse position is returned.
        // With a controller, the position last written by the stick cursor is returned instead.
        if (_inputActionsSet.LastDeviceClass != InputDeviceClass.Controller) return Input.mousePosition;
        return _warpedPosition;
      }
      set => _warpedPosition = value;
    }

    /// <summary>
    /// Read straight from InControl's active device rather than through the action set, so no
    /// binding changes it.
    /// </summary>
    public Vector2 RightStick => InputManager.ActiveDevice.RightStick.Vector;

    /// <summary>
    /// These three actions have no default key. They respond only to the controller bindings from
    /// the settings asset.
    /// </summary>
    public bool GetLockTargetButtonDown => _inputActionsSet.LockTarget.WasPressed;
    public bool GetSwitchTargetRightButtonDown => _inputActionsSet.SwitchTargetRight.WasPressed;
    public bool GetSwitchTargetLeftButtonDown => _inputActionsSet.SwitchTargetLeft.WasPressed;

    public bool GetSkill1ButtonDown => _inputActionsSet.Skill1.WasPressed;
    public bool GetSkill1ButtonUp => _inputActionsSet.Skill1.WasReleased;
    public bool GetSkill1Button => _inputActionsSet.Skill1.IsPressed;

    public bool GetSkill2ButtonDown => _inputActionsSet.Skill2.WasPressed;
    public bool GetSkill2ButtonUp => _inputActionsSet.Skill2.WasReleased;
    public bool GetSkill2Button => _inputActionsSet.Skill2.IsPressed;

    public bool GetSkill3ButtonDown => _inputActionsSet.Skill3.WasPressed;
    public bool GetSkill3ButtonUp => _inputActionsSet.Skill3.WasReleased;
    public bool GetSkill3Button => _inputActionsSet.Skill3.IsPressed;

    public bool GetSkill4ButtonDown => _inputActionsSet.Skill4.WasPressed;
    public bool GetSkill4ButtonUp => _inputActionsSet.Skill4.WasReleased;
    public bool GetSkill4Button => _inputActionsSet.Skill4.IsPressed;

    public bool GetItem1ButtonDown => _inputActionsSet.Item1.WasPressed;
    public bool GetItem1ButtonUp => _inputActionsSet.Item1.WasReleased;
    public bool GetItem1Button => _inputActionsSet.Item1.IsPressed;

    public bool GetItem2ButtonDown => _inputActionsSet.Item2.WasPressed;
    public bool GetItem2ButtonUp => _inputActionsSet.Item2.WasReleased;
    public bool GetItem2Button => _inputActionsSet.Item2.IsPressed;

    public bool GetItem3ButtonDown => _inputActionsSet.Item3.WasPressed;
    public bool GetItem3ButtonUp => _inputActionsSet.Item3.WasReleased;
    public bool GetItem3Button => _inputActionsSet.Item3.IsPressed;

    public bool GetItem4ButtonDown => _inputActionsSet.Item4.WasPressed;
    public bool GetItem4ButtonUp => _inputActionsSet.Item4.WasReleased;
    public bool GetItem4Button => _inputActionsSet.Item4.IsPressed;

    /// <summary>
    /// The RubberMode action, bound to C by default, is exposed here under the DefenceMode names.
    /// </summary>
    public bool DefenceModeDown => _inputActionsSet.RubberMode.WasPressed;
    public bool DefenceMode => _inputActionsSet.RubberMode.IsPressed;
    public bool DefenceModeUp => _inputActionsSet.RubberMode.WasReleased;

    /// <summary>
    /// HighlightLoot and SkipSpeeches get only their default keys, because the settings asset adds
    /// no binding to them.
    /// </summary>
    public bool HighlightLoot => _inputActionsSet.HighlightLoot.IsPressed;

    public bool SkipSpeeches => _inputActionsSet.SkipSpeechesInDialog.IsPressed;

    public void VibrateLike(VibrationType vibrationType)
    {
    }

    private IPromise Vibrate(Vibration vibration) =>
      Vibrate(vibration.LeftMotor, vibration.RightMotor, vibration.Time);

    /// <summary>
    /// Sets both gamepad motors, then returns a promise from Common.Delay that completes after the
    /// given time.
    /// </summary>
    private IPromise Vibrate(float left, float right, float time)
    {
      SetMotorsValue(left, right);
      return Common.Delay.WithCoroutineFor(time);
    }

    private void SetMotorsValue(float left, float right)
    {
      // Gamepad.current is null when no gamepad is connected, and then nothing is set.
      if (Gamepad.current != null) Gamepad.current.SetMotorSpeeds(left, right);
    }

    private void AddDefaultBindings()
    {
      _inputActionsSet.MoveRight.AddDefaultBinding(Key.D);
      _inputActionsSet.MoveLeft.AddDefaultBinding(Key.A);
      _inputActionsSet.Attack.AddDefaultBinding(Mouse.LeftButton);
      _inputActionsSet.Shield.AddDefaultBinding(Mouse.RightButton);
      // Space is bound to both Dodge and SkipSpeechesInDialog, so one press triggers both actions.
      _inputActionsSet.Dodge.AddDefaultBinding(Key.Space);

      _inputActionsSet.Skill1.AddDefaultBinding(Key.Q);
      _inputActionsSet.Skill2.AddDefaultBinding(Key.W);
      _inputActionsSet.Skill3.AddDefaultBinding(Key.E);
      _inputActionsSet.Skill4.AddDefaultBinding(Key.R);

      _inputActionsSet.Item1.AddDefaultBinding(Key.Key1);
      _inputActionsSet.Item2.AddDefaultBinding(Key.Key2);
      _inputActionsSet.Item3.AddDefaultBinding(Key.Key3);
      _inputActionsSet.Item4.AddDefaultBinding(Key.Key4);
      _inputActionsSet.RubberMode.AddDefaultBinding(Key.C);
      _inputActionsSet.HighlightLoot.AddDefaultBinding(Key.Alt);
      _inputActionsSet.SkipSpeechesInDialog.AddDefaultBinding(Key.Space);
    }

    private void AddBindingsFromSettings()
    {
      // The asset must exist at ActionSetPath, because every line below reads a field from it.
      InputActionSetSettings settings = Resources.Load<InputActionSetSettings>(ActionSetPath);

      // Each settings field names a controller control, which DeviceBindingSource turns into a
      // binding on the matching action.
      _inputActionsSet.MoveRight.AddBinding(new DeviceBindingSource(settings.MoveRight));
      _inputActionsSet.MoveLeft.AddBinding(new DeviceBindingSource(settings.MoveLeft));
      _inputActionsSet.Attack.AddBinding(new DeviceBindingSource(settings.Attack));
      _inputActionsSet.Shield.AddBinding(new DeviceBindingSource(settings.Shield));
      _inputActionsSet.Dodge.AddBinding(new DeviceBindingSource(settings.Dodge));

      _inputActionsSet.Skill1.AddBinding(new DeviceBindingSource(settings.Skill1));
      _inputActionsSet.Skill2.AddBinding(new DeviceBindingSource(settings.Skill2));
      _inputActionsSet.Skill3.AddBinding(new DeviceBindingSource(settings.Skill3));
      _inputActionsSet.Skill4.AddBinding(new DeviceBindingSource(settings.Skill4));

      _inputActionsSet.Item1.AddBinding(new DeviceBindingSource(settings.Item1));
      _inputActionsSet.Item2.AddBinding(new DeviceBindingSource(settings.Item2));
      _inputActionsSet.Item3.AddBinding(new DeviceBindingSource(settings.Item3));
      _inputActionsSet.Item4.AddBinding(new DeviceBindingSource(settings.Item4));

      _inputActionsSet.RubberMode.AddBinding(new DeviceBindingSource(settings.RubberMode));
      _inputActionsSet.LockTarget.AddBinding(new DeviceBindingSource(settings.LockTarget));
      _inputActionsSet.SwitchTargetRight.AddBinding(new DeviceBindingSource(settings.SwitchTargetRight));
      _inputActionsSet.SwitchTargetLeft.AddBinding(new DeviceBindingSource(settings.SwitchTargetLeft));
    }

    private void LoadVibrationPresets()
    {
      // Keys the presets by their Type. ToDictionary throws if two presets share a Type.
      _vibrationPresets = Resources
        .LoadAll<VibrationPreset>(VibrationPresetsPath)
        .ToDictionary(preset => preset.Type, preset => preset.VibrationScenario);
    }
  }
}
