/*
 * Beam target like the single-color consumer, but it accepts a list of colors. A null or empty
 * list accepts every color.
 */
using System.Collections.Generic;
using Sirenix.Utilities;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class DropletPuzzlePuzzleMultiBeamConsumer : PuzzleBeamActivated, IBeamRefraction
  {
    public List<PuzzleColor> Colors;
    private bool _activated;

    public RefractionBeamInteraction BeamInteraction(PuzzleColor color)
    {
      if (Colors.IsNullOrEmpty() || Colors.Contains(color))
        NotifyActivatedEvent();
      // Every beam stops here, whether or not its color activated.
      return RefractionBeamInteraction.Blocked;
    }

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point) => point;
    public Ray2D NewDirection(Ray2D oldRay) => oldRay;
  }
}
