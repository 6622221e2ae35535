/*
 * Works as a beam refraction surface whose angle follows the mirror's current animation frame.
 * BeamInteraction rebuilds _current from the key-frame table and adds the beam color's extra
 * offset. It uses an exact match, the nearest end entry outside the table, or linear interpolation
 * between neighbours, and reports Blocked when the angle is exactly 180. BlockedPosition and
 * NewDirection read that cached state, so BeamInteraction must run first. Both project the
 * refraction point onto the incoming ray and switch the sprite between BlockedSortingOrder and its
 * starting order.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Components.VisualFx;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  [RequireComponent(typeof(SpriteFxKeyFramePlayer), typeof(SpriteRenderer))]
  public class PuzzleRotatedMirror : MonoBehaviour, IBeamRefraction
  {
    /// <summary>
    /// Sorting order applied while a beam is blocked here. NewDirection restores the order captured
    /// in Awake.
    /// </summary>
    public int BlockedSortingOrder = -1000;
    public SpriteFxKeyFramePlayer Player;
    public Transform RefractionPoint;

    [SerializeField] private MirrorFrameData[] _data = Array.Empty<MirrorFrameData>();
    [SerializeField] private OffsetByColor[] _OffsetData = Array.Empty<OffsetByColor>();


    /// <summary>
    /// Reused scratch state written by ApproximateData. It stays as it is until the next
    /// BeamInteraction call.
    /// </summary>
    private readonly MirrorFrameData _current = new MirrorFrameData();
    private int _defaultSortingOrder;

    private void Awake()
    {
      _defaultSortingOrder = Player.SpriteRenderer.sortingOrder;
    }

    private void RefreshCurrent(PuzzleColor color)
    {
      int frame = Player.CurrentFrame();
      ApproximateData(frame, color);
    }

    public RefractionBeamInteraction BeamInteraction(PuzzleColor color)
    {
      RefreshCurrent(color);
      // float.Epsilon makes this an exact check, so an interpolated 179.9 still refracts.
      if (Math.Abs(_current.Angle - 180) < float.Epsilon)
      {
        return RefractionBeamInteraction.Blocked;
      }

      return RefractionBeamInteraction.Refraction;
    }

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point)
    {
      Player.SpriteRenderer.sortingOrder = BlockedSortingOrder;
      Vector2 oldDir = oldRay.direction.normalized;
      // Vector from the ray origin to the shifted refraction point. Its dot product with the unit
      // direction is the distance along the ray to the closest point.
      Vector2 offsetDir = RefractionPoint.position.XY() + _current.Offset - oldRay.origin;
      float projection = Vector2.Dot(oldDir, offsetDir);
      // For example, origin (0,0), direction (1,0) and point (3,2) give projection 3 and position
      // (3,0,0).
      return oldRay.origin + oldDir * projection;
    }

    private void ApproximateData(int frame, PuzzleColor color)
    {
      Vector2 additionalOffset = GetOffsetByColor(color);
      
      MirrorFrameData left = null;
      MirrorFrameData right = null;
      // One pass finds either an exact frame match or the closest key frames below and above, so
      // the order of _data does not matter.
      foreach (MirrorFrameData mirrorFrameData in _data)
      {
        if (mirrorFrameData.Frame == frame)
        {
          mirrorFrameData.CopyTo(_current,additionalOffset);
          return;
        }

        if (mirrorFrameData.Frame < frame)
        {
          if (left == null || mirrorFrameData.Frame > left.Frame)
          {
            left = mirrorFrameData;
          }
        }

        if (mirrorFrameData.Frame > frame)
        {
          if (right == null || mirrorFrameData.Frame < right.Frame)
          {
            right = mirrorFrameData;
          }
        }
      }

      // With an empty table, angle and offset are zeroed, the color offset is not added and Frame
      // keeps its old value.
      if (left == null && right == null)
      {
        _current.Angle = 0;
        _current.Offset = Vector2.zero;
        return;
      }

      // Frames outside the table's range take the nearest end entry unchanged.
      if (left == null)
      {
        right.CopyTo(_current,additionalOffset);
        return;
      }

      if (right == null)
      {
        left.CopyTo(_current,additionalOffset);
        return;
      }

      // For example, a left entry at frame 2 with angle 0, a right entry at frame 6 with angle 90,
      // and frame 3 give progress 0.25 and angle 22.5.
      float progress = (float)(frame - left.Frame) / (right.Frame - left.Frame);
      _current.Angle = Mathf.Lerp(left.Angle, right.Angle, progress);
      _current.Offset = Vector2.Lerp(left.Offset, right.Offset, progress) + additionalOffset;
      _current.Frame = frame;
    }

    private Vector2 GetOffsetByColor(PuzzleColor color)
    {
      if (_OffsetData == null || _OffsetData.Length == 0)
      {
        return Vector2.zero;
      }
      // Colors with no entry get no extra offset.
      return _OffsetData.FirstOrDefault(d => d.Color == color)?.Offset ?? Vector2.zero;
    }

    public Ray2D NewDirection(Ray2D oldRay)
    {
      Player.SpriteRenderer.sortingOrder = _defaultSortingOrder;
      Vector2 oldDir = oldRay.direction.normalized;
      Vector2 offsetDir = RefractionPoint.position.XY() + _current.Offset - oldRay.origin;
      float projection = Vector2.Dot(oldDir, offsetDir);
      // Same projection as BlockedPosition: the new ray starts where the old ray passes closest to
      // the refraction point.
      Vector2 newOrigin = oldRay.origin + oldDir * projection;

      // Rotates the old direction about Z by the angle, so 90 turns (1,0) into (0,1).
      Quaternion rotation = Quaternion.Euler(0, 0, _current.Angle);

      return new Ray2D
      {
        origin = newOrigin,
        direction = rotation * oldRay.direction
      };
    }

    [Serializable]
    private class MirrorFrameData
    {
      public int Frame;
      public float Angle;
      public Vector2 Offset;

      /// <summary>
      /// Writes into the shared _current and adds the color offset on top of the stored offset.
      /// </summary>
      public void CopyTo(MirrorFrameData other, Vector2 additionalOffset)
      {
        other.Angle = Angle;
        other.Frame = Frame;
        other.Offset = Offset + additionalOffset;
      }
    }
    [Serializable]
    private class OffsetByColor
    {
      public PuzzleColor Color;
      public Vector2 Offset;
    }
  }
}
