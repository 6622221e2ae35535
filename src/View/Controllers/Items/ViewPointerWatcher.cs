/*
 * Exposes pointer enter, exit and click on this UI object as assignable delegates, so other
 * components can react without implementing the handler interfaces. Each starts as a no-op. Unlike
 * ViewClickWatcher's, they are invoked without a null check, so assigning null makes that event
 * throw.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace View.Controllers.Items
{
    public class ViewPointerWatcher : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public Action<PointerEventData> PointerOnEnter = v => { };
        public Action<PointerEventData> PointerOnExit = v => { };
        public Action<PointerEventData> PointerOnClick = v => { };

        public void OnPointerEnter(PointerEventData eventData) =>
            PointerOnEnter.Invoke(eventData);

        public void OnPointerExit(PointerEventData eventData) =>
            PointerOnExit.Invoke(eventData);

        public void OnPointerClick(PointerEventData eventData) =>
            PointerOnClick.Invoke(eventData);
    }
}
