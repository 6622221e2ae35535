/*
 * Decides how a cube treats a beam, based on the beam's color and the grade reported by
 * DropletPuzzleCubeGrade. The tracer calls BeamInteraction first, which caches the color and
 * angle. NewDirection then uses that cached angle, so for any one beam the calls must happen in
 * that order. An angle of 180 means the beam is blocked, and BlockedPosition chooses where it
 * stops. Otherwise NewDirection starts a new ray at RefractionPoint, rotates the incoming
 * direction by the angle, and fires the events registered for the current grade.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using UnityEngine.Events;
using View.Controllers;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class DropletPuzzleBeamRefraction : MonoBehaviour, IBeamRefraction
  {
    /// <summary>
    /// A sentinel for blocking. Any configured angle equal to 180 also blocks the beam instead of
    /// reversing it.
    /// </summary>
    private const int NoRefractionAngle = 180;
    [Tooltip("Position = drops number. Angles in degrees. 180 = beam stops AllColors")]
    public int[] RefractionAngles = Array.Empty<int>();
    /// <summary>
    /// Per-color overrides. The first entry whose color matches wins, and colors without an entry
    /// fall back to RefractionAngles.
    /// </summary>
    [SerializeField] private RefractionData[] _refractionData = Array.Empty<RefractionData>();
    [SerializeField] private RefractionBeamEvent[] _refractionEvents = Array.Empty<RefractionBeamEvent>();
    public Transform RefractionPoint;
    public bool CenterBlockPosition = true;
    private DropletPuzzleCubeGrade _cubeGrade;
    private PuzzleColor _currentColor;
    private int _currentAngle;

    [Serializable]
    private class RefractionData
    {
      public PuzzleColor Color;
      public int[] RefractionAngles = Array.Empty<int>();
    }
    
    [Serializable]
    private class RefractionBeamEvent
    {
      public UnityEvent Event;
      public int Grade = 1;
    }
    
    private void Awake() =>
      _cubeGrade = GetComponent<DropletPuzzleCubeGrade>();

    public RefractionBeamInteraction BeamInteraction(PuzzleColor color)
    {
      _currentColor = color;
      _currentAngle = GetAngleByColor(color);

      return _currentAngle == NoRefractionAngle
        ? RefractionBeamInteraction.Blocked
        : RefractionBeamInteraction.Refraction;
    }

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point)
    {
      if (CenterBlockPosition == false)
        return point;

      // The stop point keeps the hit's x, takes y from the line between the ray origin and
      // RefractionPoint at the same fraction of its length, and takes z from RefractionPoint. For
      // origin (0,0), RefractionPoint (4,2) and hit (2,0), the fraction is 2/4.47, which gives y
      // of about 0.89.
      float beamLength = (oldRay.origin - point).magnitude;
      Vector3 position = RefractionPoint.position;
      float fullLength = (oldRay.origin - position.XY()).magnitude;

      return new Vector3(
        point.x,
        Vector2.Lerp(oldRay.origin, position.XY(), beamLength / fullLength).y,
        position.z);
    }

    private int GetAngleByColor(PuzzleColor color)
    {
      var data  = _refractionData.FirstOrDefault(d => d.Color == color);
      return GetAngle(data == null ? RefractionAngles : data.RefractionAngles);
    }

    private int GetAngle(int[] angles)
    {
      // Without a grade component every color is blocked.
      if (_cubeGrade == null)
        return NoRefractionAngle;

      // A grade past the end of the array also blocks, so an empty angle array always blocks.
      if (_cubeGrade.CurrentGrade >= angles.Length)
        return NoRefractionAngle;

      return angles[_cubeGrade.CurrentGrade];

    }

    public Ray2D NewDirection(Ray2D oldRay)
    {
      var rotation = Quaternion.Euler(0, 0, _currentAngle);
      
      // Events fire each time NewDirection runs, which means once for every trace that refracts
      // here, not only when the grade changes.
      CallEvents();
      
      return new Ray2D
      {
        origin = RefractionPoint.position,
        direction = rotation * oldRay.direction
      };
    }

    private void CallEvents()
    {
      foreach (RefractionBeamEvent refractionBeamEvent in _refractionEvents)
      {
        if (refractionBeamEvent.Grade == _cubeGrade.CurrentGrade) 
          refractionBeamEvent.Event.Invoke();
      }
    }
  }
}
