/*
 * Tracks whether the mouse cursor, converted to world space through the game camera, lies in any
 * of the zones. It reports enter and exit transitions and every frame spent inside. Zones are
 * stored as offsets from this object's position, so they move with it. RegisterCircle and
 * RegisterRect take world coordinates and convert them once, when the zone is registered.
 * Listeners subscribe to the public Action fields directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.MainCamera;
using Infrastructure.InputService;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Objects.Cursor
{
  public class CursorZoneWatcher : SerializedMonoBehaviour
  {
    /// <summary>
    /// Inside state from the previous Update, used to detect transitions.
    /// </summary>
    private bool _inside;
    private Camera _camera;
    private InputService _inputService;
    public Action<Vector3> OnCursorEnter;
    public Action OnCursorInside;
    public Action<Vector3> OnCursorExit;

    /// <summary>
    /// Returns the live list, not a copy, so zones added through it take part in the next check.
    /// </summary>
    public List<ICursorZone> Zones => 
      _zones;

    [OdinSerialize]
    private List<ICursorZone> _zones = new List<ICursorZone>();

    [Inject]
    private void Construct(CameraController cameraController, InputService inputService)
    {
      _camera = cameraController.Camera.GameCamera;
      _inputService = inputService;
    }

    private void OnEnable()
    {
      Vector3 worldPosition = _camera.ScreenToWorldPoint(_inputService.MousePosition);

      if (Inside(worldPosition - transform.position))
        NotifyChange(_inside, worldPosition);
    }

    /// <summary>
    /// The centre is stored relative to the current position, so later movement of this object
    /// carries the zone along.
    /// </summary>
    public void RegisterCircle(Vector2 centerWorldPosition, float radius) => 
      _zones.Add(new CursorCircleZone(centerWorldPosition - transform.position.XY(), radius));

    public void RegisterRect(Vector2 worldPosition, Vector2 size) => 
      _zones.Add(new CursorRectZone(worldPosition - transform.position.XY(), size));

    private void Update()
    {
      Vector3 worldPosition = _camera.ScreenToWorldPoint(_inputService.MousePosition);
      // Subtracting the object's position puts the cursor into the zones' local offset space; the
      // conversion to Vector2 drops z.
      bool inside = Inside(worldPosition - transform.position);

      if (inside != _inside)
      {
        _inside = inside;
        NotifyChange(_inside, worldPosition);
      }

      // Raised on every frame while inside, including the entry frame, after the enter callback.
      if (inside)
        NotifyInside();
    }

    private void NotifyInside() => 
      OnCursorInside?.Invoke();

    private void NotifyChange(bool inside, Vector3 worldPosition)
    {
      Action<Vector3> callback = inside ? OnCursorEnter : OnCursorExit;
      callback?.Invoke(worldPosition);
    }

    /// <summary>
    /// True as soon as any zone contains the point; an empty zone list never counts as inside.
    /// </summary>
    private bool Inside(Vector2 position) => 
      _zones.Any(cursorZone => cursorZone.Inside(position));
  }
}
