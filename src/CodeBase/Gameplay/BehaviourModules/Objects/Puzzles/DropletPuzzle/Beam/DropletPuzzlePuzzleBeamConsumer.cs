/*
 * Beam target that always stops the beam at the hit point. It raises activation when the beam's
 * color matches Color, or when Color is AllColors, and reports the stop point through OnBlocked.
 */
using System;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class DropletPuzzlePuzzleBeamConsumer : PuzzleBeamActivated, IBeamRefraction
  {
    public PuzzleColor Color;
    private bool _activated;
    public Action<Vector3> OnBlocked;

    public RefractionBeamInteraction BeamInteraction(PuzzleColor color)
    {
      if (Color == PuzzleColor.AllColors || color == Color)
        NotifyActivatedEvent();
      
      // Beams of other colors are stopped here as well, but they do not activate.
      return RefractionBeamInteraction.Blocked;
    }

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point)
    {
      OnBlocked?.Invoke(point);
      return point;
    }

    public Ray2D NewDirection(Ray2D oldRay) => oldRay;
  }
}
