/*
 * Base for item effects that show an icon while active. Play stores a completion callback and
 * activates the object; when OnAnimationEnd is called, it hides the object and runs that callback
 * once.
 */
using System;
using UnityEngine;
using Assets.CodeBase.View.Controllers;

namespace View.Components.VisualFx.ItemFx
{
    public class ItemResolveFx : ControllerBase
    {
        Action _onFinished;

        public virtual void Play(Sprite icon, Action onFinished = null)
        {
            _onFinished = onFinished;
            gameObject.SetActive(true);
        }

        public void OnAnimationEnd()
        {
            gameObject.SetActive(false);
            var onFinished = _onFinished;
            // Cleared before invoking so a second end event calls nothing.
            _onFinished = null;
            onFinished?.Invoke();
        }
    }
}
