/*
 * A puzzle object reports how a beam of a given color interacts with it, where a blocked beam
 * stops, and the new direction of a refracted ray. The enum values are implicit from 0, so None is
 * the default.
 */
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
    public interface IBeamRefraction
    {
        RefractionBeamInteraction BeamInteraction(PuzzleColor color);

        Vector3 BlockedPosition(Ray2D oldRay, Vector2 point);

        Ray2D NewDirection(Ray2D oldRay);
    }

    public enum RefractionBeamInteraction
    {
        None, Blocked, Refraction, BrokenRefraction
    }
}
