/*
 * Keeps one edge effect alive for each distinct beam hit on this frame's edges. Awake collects
 * every PuzzleFrameDiceFxData child, subscribes to its obstacle's OnBeamReached and pre-creates
 * three hidden effects. Each report either refreshes a matching running effect or plays an idle
 * pooled one, growing the pool when none is idle. LateUpdate then stops every running effect that
 * was not refreshed this frame. A hit must therefore be reported again every frame to stay
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  public class PuzzleFrameBeamAnimation : MonoBehaviour
  {
    public PuzzleBeamOnEdgeFx PuzzleBeamOnEdgeFxPrefab;
    private readonly List<PuzzleBeamOnEdgeFx> _pool = new List<PuzzleBeamOnEdgeFx>(3);
    /// <summary>
    /// Effects already told to stop that are still fading out. They cannot match new reports, and
    /// they leave the set once they are inactive.
    /// </summary>
    private readonly HashSet<PuzzleBeamOnEdgeFx> _stopping = new HashSet<PuzzleBeamOnEdgeFx>();
    private PuzzleFrameDiceFxData[] _edges = Array.Empty<PuzzleFrameDiceFxData>();

    private void Awake()
    {
      _edges = GetComponentsInChildren<PuzzleFrameDiceFxData>();
      foreach (PuzzleFrameDiceFxData edge in _edges)
      {
        // The lambda captures the loop's edge, so each report carries that edge's visual settings.
        edge.PuzzleTriangleObstacle.OnBeamReached += (p, c, activated) => OnBeamReached(p, c, activated, edge);
      }

      for (int i = 0; i < 3; i++)
      {
        AddFxItem();
      }
    }

    private PuzzleBeamOnEdgeFx AddFxItem()
    {
      PuzzleBeamOnEdgeFx result = Injected.Instantiate(PuzzleBeamOnEdgeFxPrefab, transform);
      result.DeactivateGameObject();
      _pool.Add(result);
      return result;
    }
    
    
    private void OnBeamReached(Vector2 worldPos, PuzzleColor beamColor, bool activated, PuzzleFrameDiceFxData data)
    {
      // A hit at the same position and color as a live effect that is not stopping only refreshes
      // that effect.
      if (FindExisting(worldPos, beamColor))
      {
        return;
      }
      // Takes the first pooled effect that is not active and enabled. Fading effects stay active
      // until their tween ends, so they are skipped.
      PuzzleBeamOnEdgeFx item = _pool.FirstOrDefault(current => !current.isActiveAndEnabled);
      if (item == null)
      {
        item = AddFxItem();
      }

      item.ActivateGameObject();
      item.BeamPosition = worldPos;
      item.BeamColor = beamColor;
      item.Play(data, worldPos, beamColor, activated);
      // Drops the reused item from the stopping set in case LateUpdate has not removed it yet.
      _stopping.Remove(item);
    }

    private bool FindExisting(Vector2 worldPos, PuzzleColor beamColor)
    {
      for (int i = 0; i < _pool.Count; i++)
      {
        PuzzleBeamOnEdgeFx item = _pool[i];
        // Vector2 == in Unity tolerates tiny float differences, so nearly equal positions count as
        // the same hit.
        if (item.isActiveAndEnabled && !_stopping.Contains(item) && item.BeamPosition == worldPos && item.BeamColor == beamColor)
        {
          item.RemainThisFrame = true;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so reports raised during Update this frame are counted
    /// before unrefreshed effects are stopped.
    /// </summary>
    private void LateUpdate()
    {
      for (int i = 0; i < _pool.Count; i++)
      {
        PuzzleBeamOnEdgeFx item = _pool[i];
        if (item.isActiveAndEnabled && !item.RemainThisFrame && !_stopping.Contains(item))
        {
          item.Stop();
          _stopping.Add(item);
        }
        else if (!item.isActiveAndEnabled)
        {
          _stopping.Remove(item);
        }
        // Cleared for every item, so each effect starts the next frame unrefreshed.
        item.RemainThisFrame = false;
      }
    }
  }
}
