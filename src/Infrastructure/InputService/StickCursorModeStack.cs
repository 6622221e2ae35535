/*
 * Keeps the activated cursor modes in order and applies the newest one. Deactivating a mode falls
 * back to the previous mode on the stack, or to FallbackMode when none is left.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Infrastructure.InputService
{
  public class StickCursorModeStack : MonoBehaviour, IInitializable
  {
    public StickCursorMode FallbackMode;

    private readonly List<StickCursorMode> _stack = new();
    private InputStickCursor _stickCursor;

    [Inject]
    public void Construct(InputStickCursor stickCursor)
    {
      _stickCursor = stickCursor;
    }

    public void Initialize()
    {
      // FallbackMode must be assigned, because SetMode enables it directly.
      _stickCursor.SetMode(FallbackMode);
    }

    public void Activate(StickCursorMode mode)
    {
      // Activating a mode that is already on the stack moves it to the top instead of adding a
      // duplicate.
      if (_stack.Contains(mode))
        _stack.Remove(mode);
      _stack.Add(mode);
      _stickCursor.SetMode(mode);
    }

    public void Deactivate(StickCursorMode mode)
    {
      if (!_stack.Contains(mode))
        return;
      _stack.Remove(mode);
      // Even when the removed mode was not on top, SetMode still runs, so the top mode is disabled
      // and enabled again.
      StickCursorMode activeMode = _stack.LastOrDefault() ?? FallbackMode;
      _stickCursor.SetMode(activeMode);
    }

    public void FallBack()
    {
      _stack.Clear();
      _stickCursor.SetMode(FallbackMode);
    }
  }
}
