/*
 * Refractor that stops every beam color at the exact hit point. NewDirection returns the ray
 * unchanged, but the tracer only calls it for Refraction or BrokenRefraction.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class RefractionBeamObstacle : MonoBehaviour, IBeamRefraction
  {
    public RefractionBeamInteraction BeamInteraction(PuzzleColor color) => 
      RefractionBeamInteraction.Blocked;

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point) => point;

    public Ray2D NewDirection(Ray2D oldRay) => oldRay;
  }
}
