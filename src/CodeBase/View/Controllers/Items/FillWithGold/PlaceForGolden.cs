/*
 * Click target that hands the currently selected item, which may be null, to whatever OnSetItem
 * holds.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Core.Selection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CodeBase.View.Controllers.Items.FillWithGold
{
  public class PlaceForGolden: MonoBehaviour, IPointerClickHandler
  {
    public Action<Item> OnSetItem;

    public void OnPointerClick(PointerEventData eventData) => 
      OnSetItem?.Invoke(Selected.Item);
  }
}
