/*
 * Refracts beams as a sun that fires its activated event whenever any beam of any color reaches
 * it, and it always reports a broken refraction. A blocked beam stops at the sun's own position,
 * and the outgoing ray starts at OutPoint with its vertical component flipped, so (1, -1) leaves
 * as (1, 1).
 */
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using UnityEngine;

using Assets.CodeBase.Common.Extensions;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.Sun {
  public class RefractionSun : PuzzleBeamActivated, IBeamRefraction {
    public Transform OutPoint;

    public RefractionBeamInteraction BeamInteraction(PuzzleColor color) {
      NotifyActivatedEvent();
      return RefractionBeamInteraction.BrokenRefraction;
    }

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point) => 
      transform.position;

    public Ray2D NewDirection(Ray2D oldRay) =>
      new Ray2D {
        origin = OutPoint.position.XY(),
        direction = Vector2.Reflect(oldRay.direction, Vector2.down)
      };
  }
}
