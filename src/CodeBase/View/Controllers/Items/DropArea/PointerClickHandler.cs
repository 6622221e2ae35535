/*
 * Forwards UI pointer clicks to an assignable callback; Activate enables or disables the Image,
 * which switches its rendering and click raycasts together.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CodeBase.View.Controllers.Items.DropArea
{
  public class PointerClickHandler : MonoBehaviour, IPointerClickHandler
  {
    public Image RaycastBody;

    public Action OnPointerClicked { get; set; }

    public void OnPointerClick(PointerEventData eventData) => 
      OnPointerClicked?.Invoke();

    public void Activate(bool value) => 
      RaycastBody.enabled = value;
  }
}
