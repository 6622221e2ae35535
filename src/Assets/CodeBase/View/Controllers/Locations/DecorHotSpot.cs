/*
 * Randomly shows at most one child decoration, hiding the others and resetting the one it shows.
 */
using System.Linq;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class DecorHotSpot : MonoBehaviour
  {
    public DungDecoration[] Decorations;

    public void Awake()
    {
      Decorations = GetComponentsInChildren<DungDecoration>();
    }
    public void Roll()
    {
      // Each child gets its own roll, in child order; the first whose roll is at or below
      // ChangeToAppear wins. If none wins, the result is null and every child is hidden.
      DungDecoration decorToShow = Decorations.FirstOrDefault(x => Random.Range(0f, 1f) <= x.ChangeToAppear);

      foreach (DungDecoration decoration in Decorations)
      {
        bool isActive = decoration == decorToShow;
        decoration.gameObject.SetActive(isActive);

        if (isActive)
          decoration.Reset();
      }
    }
  }
}
