/*
 * Moves a cursor with the controller's right stick after every Input System update. The active
 * StickCursorMode computes each new position, and SetCursorPosition clamps it to the screen, moves
 * the virtual mouse device, warps the system cursor, and stores it in
 * InputService.WarpedMousePosition. While the stick is idle and the mode does not ask for updates
 * without input, the virtual mouse simply follows the real mouse position.
 */
using Infrastructure.InputService;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.LowLevel;
using Zenject;

namespace Infrastructure.InputService
{
  public class InputStickCursor : MonoBehaviour, IInputStickCursor
  {
    private InputService _input;
    private Mouse _systemMouse;
    private double _lastTime;

    public IVirtualMouseService VirtualMouse { get; private set; }

    /// <summary>
    /// Seconds of Input System time since the last handled update, such as about 0.016 between
    /// updates at 60 per second.
    /// </summary>
    private float DeltaTime => (float)(InputState.currentTime - _lastTime);

    [Inject]
    private void Construct(InputService input, IVirtualMouseService virtualMouse)
    {
      _input = input;
      VirtualMouse = virtualMouse;
    }

    private void Start()
    {
      // Seeding the time here keeps the first DeltaTime from spanning everything since startup.
      _lastTime = InputState.currentTime;
      InputSystem.onAfterUpdate += MoveMouseWithRightStick;
    }

    private void OnDestroy()
    {
      InputSystem.onAfterUpdate -= MoveMouseWithRightStick;
    }

    private StickCursorMode _mode;

    public void SetMode(StickCursorMode mode)
    {
      // The previous mode is disabled before the new one is enabled. The new mode must not be
      // null, because OnModeEnabled is called on it.
      _mode?.OnModeDisabled(this);
      _mode = mode;
      _mode.OnModeEnabled(this);
    }

    public void SetCursorPosition(Vector2 newPosition)
    {
      newPosition = ClampWithScreenSize(newPosition);
      VirtualMouse.UpdateVirtualMousePosition(newPosition);
      VirtualMouse.WarpCursor(newPosition);
      _input.WarpedMousePosition = newPosition;

      Vector2 ClampWithScreenSize(Vector2 position)
      {
        // On a 1920×1080 screen, (-10, 2000) becomes (0, 1080).
        position.x = Mathf.Clamp(position.x, 0, Screen.width);
        position.y = Mathf.Clamp(position.y, 0, Screen.height);
        return position;
      }
    }

    private void MoveMouseWithRightStick()
    {
      // Input System updates also run outside play mode in the editor, and those are ignored.
      if (!Application.isPlaying)
        return;

      // The idle-stick shortcut is taken only when no mode wants to move the cursor without input.
      // Resetting the time keeps the next DeltaTime from covering the idle period.
      if (_mode == null || !_mode.UpdatePositionWithoutInput)
      {
        if (NoStickInput())
        {
          VirtualMouse.UpdateVirtualMousePosition(_input.MousePosition);
          UpdateLastTimeWithCurrent();
          return;
        }
      }

      if (_mode == null)
        return;

      Vector2 position = _mode.UpdatePosition(this, _input.RightStick, DeltaTime);
      SetCursorPosition(position);
      UpdateLastTimeWithCurrent();

      bool NoStickInput()
      {
        return _input.RightStick.sqrMagnitude == 0;
      }

      void UpdateLastTimeWithCurrent()
      {
        _lastTime = InputState.currentTime;
      }
    }
  }
}
