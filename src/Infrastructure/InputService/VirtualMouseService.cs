/*
 * Replaces the native mouse with a virtual Input System mouse. Initialize finds the first native
 * Mouse device, disables it, and adds a device with the "VirtualMouse" layout. Cursor positions
 * are then written into the virtual device's state, while warping goes through the disabled system
 * mouse. Initialize must run before any other method, since they all use the devices found or
 * created there.
 */
using Infrastructure.InputService;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.LowLevel;
using Zenject;

namespace Infrastructure.InputService
{
  public class VirtualMouseService : IVirtualMouseService, IInitializable
  {
    private Mouse _systemMouse;
    private Mouse _virtualMouse;

    public void Initialize()
    {
      FindSystemMouse();
      DisableSystemMouse();
      AddVirtualMouse();
    }

    public Vector2 CurrentVirtualMousePosition() => _virtualMouse.position.ReadValue();

    public void UpdateVirtualMousePosition(Vector2 with)
    {
      InputState.Change(_virtualMouse.position, with);
    }

    public void WarpCursor(Vector2 to)
    {
      _systemMouse.WarpCursorPosition(to);
    }

    private void FindSystemMouse()
    {
      foreach (InputDevice device in InputSystem.devices)
        if (device.native && device is Mouse mouse)
        {
          _systemMouse = mouse;
          break;
        }
    }

    private void DisableSystemMouse()
    {
      InputSystem.DisableDevice(_systemMouse);
    }

    private void AddVirtualMouse()
    {
      // The device is created only once. On later calls the same device is added back if it has
      // since been removed.
      if (_virtualMouse == null)
        _virtualMouse = (Mouse)InputSystem.AddDevice("VirtualMouse");
      else if (!_virtualMouse.added)
        InputSystem.AddDevice(_virtualMouse);
    }
  }
}
