/*
 * Forwards pointer clicks on this UI object to the handler assigned to PointerOnClick, which
 * starts as a no-op and is null-checked, so it may be set to null.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace View.Controllers.Items
{
    public class ViewClickWatcher : MonoBehaviour, IPointerClickHandler
    {
        public Action<PointerEventData> PointerOnClick = v => { };

        public void OnPointerClick(PointerEventData eventData) =>
            PointerOnClick?.Invoke(eventData);
    }
}
