/*
 * Shows the Activate object while the pointer is over this element and hides it when the pointer
 * leaves, but does neither while the optional Button is non-interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CodeBase.View.Controllers.Items {
	public class ActivateOnHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
		public GameObject Activate;
		public Button Button;

		public void OnPointerEnter(PointerEventData eventData) {
			if(Button != null && !Button.interactable)
				return;
				
			Activate.SetActive(true);
		}

		public void OnPointerExit(PointerEventData eventData) {
			if(Button != null && !Button.interactable)
				return;

			Activate.SetActive(false);
		}
	}
}
