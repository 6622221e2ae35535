/*
 * Applies a sorting layer and order to a sorting group on each phase change of a background
 * projectile. The values come from the last table entry whose StartPhase the phase has passed.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace CodeBase.Gameplay.Projectiles.Views.Cannon
{
  public class CannonChangeSortingLayer : MonoBehaviour
  {
    [Serializable]
    private class PhaseData
    {
      public float StartPhase;
      [SortingLayer]
      public int SortingLayer;
      public int SortingOrder;
    }

    public ProjectileFromBackground Projectile;
    [SerializeField]
    private PhaseData[] _data = Array.Empty<PhaseData>();
    public SortingGroup SortingGroup;

    private void Awake()
    {
      Projectile.OnPhaseChanged += OnPhaseChanged;
    }

    private void OnPhaseChanged(float phase, bool reverse)
    {
      PhaseData data = CurrentData(phase);
      if (data == null)
        return;
      SortingGroup.sortingOrder = data.SortingOrder;
      SortingGroup.sortingLayerID = data.SortingLayer;
    }

    private PhaseData CurrentData(float phase)
    {
      if (_data == null)
        return null;
      PhaseData data = null;
      // Unlike the cannonball lookup, this test is strictly greater. With entries at 0 and 1,
      // phase 0 matches nothing and leaves the sorting unchanged, and phase 1 still uses the first
      // entry.
      for (int i = _data.Length - 1; i >= 0; i--)
        if (phase > _data[i].StartPhase)
        {
          data = _data[i];
          break;
        }
      return data;
    }

    private void OnDestroy()
    {
      Projectile.OnPhaseChanged -= OnPhaseChanged;
    }
  }
}
