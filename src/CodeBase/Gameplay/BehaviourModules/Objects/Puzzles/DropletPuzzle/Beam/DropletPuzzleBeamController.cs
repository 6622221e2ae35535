/*
 * Rebuilds the beam mesh every frame. Each point list from RefractionBeam is converted from world
 * space into this transform's local space and added as a line to one MeshLineBuilder, whose mesh
 * then replaces the filter's mesh.
 */
using System.Collections.Generic;
using Gameplay.Channeled;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class DropletPuzzleBeamController : MonoBehaviour
  {
    public RefractionBeam RefractionBeam;
    public MeshFilter MeshFilter;
    public float BeamWidth = 0.5f;
    private MeshLineBuilder _lineBuilder;
    private readonly List<Vector3> _points = new();

    private void Awake() => 
      _lineBuilder = new MeshLineBuilder(BeamWidth);

    [UsedImplicitly]
    private void Update()
    {
      Matrix4x4 toLocal = transform.worldToLocalMatrix;
      _lineBuilder.Clear();

      // The beam reuses and clears its own list after each yield, so each list is copied into
      // _points before the next one is requested.
      foreach (List<Vector3> points in RefractionBeam.CalculatePoints())
      {
        _points.Clear();
        foreach (Vector3 point in points)
        {
          _points.Add(toLocal.MultiplyPoint(point));
        }
        _lineBuilder.AddPoints(_points);
      }

      MeshFilter.mesh = _lineBuilder.Mesh;
    }
  }
}
