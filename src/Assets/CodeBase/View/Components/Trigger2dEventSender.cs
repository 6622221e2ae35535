/*
 * Republishes Unity's 2D trigger enter and exit callbacks as C# events that other objects can
 * subscribe to.
 */
using System;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
    public class Trigger2dEventSender : ControllerBase
    {
        public event Action<Collider2D> OnTriggerEnter2d;
        public event Action<Collider2D> OnTriggerExit2d;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            OnTriggerEnter2d?.Invoke(collision);
        }

        public void OnTriggerExit2D(Collider2D collision)
        {
            OnTriggerExit2d?.Invoke(collision);
        }

        protected override void OnDestroying()
        {
            // Clearing both events on destroy drops every subscriber, so this object stops
            // referencing their handlers.
            OnTriggerEnter2d = null;
            OnTriggerExit2d = null;
            base.OnDestroying();
        }
    }
}
