/*
 * Decoration that rebuilds a child instance of DecorPrefab each time it is enabled or reset, and
 * destroys it when disabled.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class RefreshableDungDecoration : DungDecoration
  {
    public GameObject DecorPrefab;

    private GameObject _decorGo;

    private void OnEnable()
    {
      Reset();
    }

    private void OnDisable()
    {
      Destroy(_decorGo);
    }

    public override void Reset()
    {
      base.Reset();

      // The previous copy is destroyed first, so one copy remains. When DecorHotSpot enables and
      // resets this object, OnEnable builds a copy and Reset replaces it.
      if (_decorGo)
        Destroy(_decorGo);

      _decorGo = Instantiate(DecorPrefab);
      _decorGo.transform.SetParent(transform);
      _decorGo.transform.localPosition = new Vector3(0, 0, -1);
    }
  }
}
