/*
 * Builds a flat triangle mesh of fixed width along polylines. Each AddPoints call appends
 * vertices, indices and UVs to shared lists and re-uploads them to one Mesh, and Clear resets
 * everything. Each point becomes a vertex pair, doubled at inner points, so every segment owns a
 * quad of 4 vertices.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Gameplay.Channeled
{
  public class MeshLineBuilder
  {
    private readonly List<Vector3> _vertexes = new List<Vector3>();
    private readonly List<ushort> _indexes = new List<ushort>();
    private readonly List<Vector2> _uv = new List<Vector2>();
    private readonly Mesh _mesh;
    private readonly float _width;

    public Mesh Mesh => _mesh;

    /// <summary>
    /// width is the full line width, and each side is offset by half of it.
    /// </summary>
    public MeshLineBuilder(float width)
    {
      _width = width;
      _mesh = new Mesh()
      {
        name = "Generated Line Mesh"
      };
    }

    public MeshLineBuilder Clear()
    {
      _vertexes.Clear();
      _indexes.Clear();
      _uv.Clear();
      Mesh.Clear();
      return this;
    }

    public MeshLineBuilder AddPoints(List<Vector3> points)
    {
      // Fewer than 2 points leave the mesh unchanged.
      if (points.Count < 2) return this;
      var startVertex = _vertexes.Count;
      AddVertexesFromList(points);
      // Vertices are uploaded before indices, because Unity rejects indices beyond the current
      // vertex count.
      _mesh.SetVertices(_vertexes);
      AddIndexes(startVertex);
      _mesh.SetIndices(_indexes, MeshTopology.Triangles, 0);
      AddUVs(startVertex);
      _mesh.SetUVs(0, _uv);
      return this;
    }

    /// <summary>
    /// End points get one pair offset across the segment direction, and inner points get two
    /// identical pairs. For example, 3 points give 8 vertices, which is 2 quads.
    /// </summary>
    private void AddVertexesFromList(List<Vector3> points)
    {
      AddVertexes(points[0],
        (points[0].XY() - points[1].XY()).normalized, _width);
      for (int i = 1; i < points.Count - 1; i++)
      {
        AddVertexesInner(points[i - 1], points[i], points[i + 1]);
      }

      AddVertexes(points[^1],
        (points[^2].XY() - points[^1].XY()).normalized, _width);
    }

    /// <summary>
    /// Miter join that widens by the inverse cosine. For example, a right-angle turn from prev
    /// (-1,0) to next (0,1) gives normal (-0.707,-0.707) and width _width × 1.414.
    /// </summary>
    private void AddVertexesInner(Vector2 prev, Vector2 point, Vector2 next)
    {
      Vector2 normal = GetNormalInner(prev - point, next - point);
      var width = _width / Vector2.Dot((prev - point).normalized, normal);
      AddVertexes(point, normal, width);
      AddVertexes(point, normal, width);
    }

    /// <summary>
    /// Adds one vertex on each side of point, each offset width/2 along the perpendicular of
    /// normal.
    /// </summary>
    private void AddVertexes(Vector3 point, Vector2 normal, float width)
    {
      var plus = point.Z(0) + new Vector3(normal.y, -normal.x, 0) * width / 2;
      var minus = point.Z(0) + new Vector3(-normal.y, normal.x, 0) * width / 2;
      _vertexes.Add(plus);
      _vertexes.Add(minus);
    }

    /// <summary>
    /// Returns the bisector for turns sharper than 90°, the back direction for a straight line, and
    /// otherwise the average of the incoming and outgoing back directions.
    /// </summary>
    private Vector2 GetNormalInner(Vector2 left, Vector2 right)
    {
      Vector2 vLeft = left.normalized, vRight = right.normalized;

      float angle = Mathf.Acos(Vector2.Dot(vLeft, vRight));
      if (angle < Mathf.PI / 2)
      {
        return Vector3.Lerp(vLeft, vRight, 0.5f).normalized;
      }

      if (Mathf.Abs(angle - Mathf.PI) < float.Epsilon)
      {
        return vLeft.normalized;
      }

      return Vector2.Lerp(vLeft, -vRight, 0.5f).normalized;
    }

    /// <summary>
    /// Each step of 4 covers one segment, with the start pair at i and i+1 and the end pair at i+2
    /// and i+3.
    /// </summary>
    private void AddIndexes(int startVertex)
    {
      for (int i = startVertex; i < _vertexes.Count - 3; i += 4)
      {
        if (OrderWasChanged(i))
        {
          AddTriangleIndexes(i, i + 1, i + 3);
          AddTriangleIndexes(i + 2, i + 3, i + 1);
          continue;
        }
        AddTriangleIndexes(i, i + 1, i + 2);
        AddTriangleIndexes(i + 2, i + 3, i + 1);
      }
    }

    /// <summary>
    /// True when linking same-index sides is longer than crossing them, meaning the end pair's
    /// sides swapped at a join.
    /// </summary>
    private bool OrderWasChanged(int i)
    {
      var v0 = _vertexes[i];
      var v1 = _vertexes[i + 1];
      var v2 = _vertexes[i + 2];
      var v3 = _vertexes[i + 3];
      return (v0 - v2).magnitude + (v1 - v3).magnitude > 
             (v0 - v3).magnitude + (v1 - v2).magnitude;
    }

    /// <summary>
    /// Reorders the triangle so its cross product has negative z, the clockwise winding Unity
    /// treats as front-facing.
    /// </summary>
    private void AddTriangleIndexes(int i1, int i2, int i3)
    {
      if (IsTriangleFace(_vertexes[i1], _vertexes[i2], _vertexes[i3]))
      {
        _indexes.Add((ushort) i1);
        _indexes.Add((ushort) i2);
        _indexes.Add((ushort) i3);
        return;
      }
      _indexes.Add((ushort) i1);
      _indexes.Add((ushort) i3);
      _indexes.Add((ushort) i2);
    }

    private bool IsTriangleFace(Vector3 p0, Vector3 p1, Vector3 p2) => 
      Vector3.Cross(p1 - p0, p2 - p0).z < 0;

    /// <summary>
    /// Adds 4 UVs per quad, keeping the UV count equal to the vertex count as SetUVs requires. The
    /// v coordinate runs 1 to 0 across the width.
    /// </summary>
    private void AddUVs(int startVertex)
    {
      float uFrom = 0, uTo = 0;
      float vFrom = 1, vTo = 0;
      for (int i = startVertex; i < _vertexes.Count - 3; i += 4)
      {
        _uv.Add(new Vector2(uFrom, vFrom));
        _uv.Add(new Vector2(uTo, vTo));
        if (OrderWasChanged(i))
        {
          (vFrom, vTo) = (vTo, vFrom);
        }
        else if (i > 0)
        {
          (uFrom, uTo) = (uTo, uFrom);
        }
        // u advances by side length over width, so the texture repeats once per width. For
        // example, a side of 2 with width 0.5 adds 4.
        uFrom += (_vertexes[i] - _vertexes[i + 2]).magnitude / _width;
        _uv.Add(new Vector2(uFrom, vFrom));
        uTo += (_vertexes[i + 1] - _vertexes[i + 3]).magnitude / _width;
        _uv.Add(new Vector2(uTo, vTo));
      }
    }
  }
}
