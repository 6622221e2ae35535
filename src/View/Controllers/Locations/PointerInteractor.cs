/*
 * Relays Unity pointer enter, exit and click events on a UI canvas to optional Action fields. It
 * also makes the canvas receive pointer raycasts only while this component is enabled.
 */
using System;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace View.Controllers.Locations
{
	public class PointerInteractor : ControllerBase, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
	{
		[SerializeField] private Image _raycastTarget;
		[SerializeField] private GraphicRaycaster _graphicRaycaster;
		
		public Action Clicked;
		public Action PointerEntered;
		public Action PointerExited;
		
		public Canvas Canvas;
		
		
		protected override void OnStart()
		{
			base.OnStart();
			
			// Falls back to the shared UI camera only when the canvas has no camera set.
			if (Canvas.worldCamera == null)
				Canvas.worldCamera = Assets.CodeBase.Common.Game.Camera.UICamera;
		}

		public void OnPointerEnter(PointerEventData eventData) => PointerEntered?.Invoke();

		public void OnPointerExit(PointerEventData eventData) => PointerExited?.Invoke();

		public void OnPointerClick(PointerEventData eventData) => Clicked?.Invoke();

		protected override void OnEnabled()
		{
			base.OnEnabled();

			// The raycast target image and the raycaster are switched together, so disabling stops
			// these events from firing.
			_raycastTarget.gameObject.SetActive(true);
			_graphicRaycaster.enabled = true;
		}

		protected override void OnDisabled()
		{
			base.OnDisabled();

			_raycastTarget.gameObject.SetActive(false);
			_graphicRaycaster.enabled = false;
		}
	}
}
