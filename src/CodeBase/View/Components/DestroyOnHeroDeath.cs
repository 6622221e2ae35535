/*
 * Destroys its own game object once the player dies, by subscribing to Player.Died on awake.
 */
using Assets.CodeBase.View.Controllers;
using Common.Extensions;
using UnityEngine;

namespace CodeBase.View.Components
{
    public class DestroyOnHeroDeath : ControllerBase
    {
        protected override void OnAwake()
        {
            base.OnAwake();

            Player.Died += DestroyWhenHeroDied;
        }

        void DestroyWhenHeroDied()
        {
            // Unsubscribing first makes the handler run at most once, and the null check skips
            // Destroy when the object is already gone.
            Player.Died -= DestroyWhenHeroDied;

            if (!this.IsDestroyedOrNull())
            {
                Destroy(gameObject);
            }
        }
    }
}
