/*
 * Projectile that reacts when the cursor enters its watched zone. If the cursor is not already
 * trapped, it spawns a trap. In either case it then plays its destroy effect, applies its effect
 * and destroys itself. The zone subscription is made in OnStart and removed in CleanUp.
 */
using Assets.CodeBase.Common.Extensions;
using Gameplay.BehaviourModules.Objects.Cursor;
using CodeBase.Gameplay.BehaviourModules.Objects.Traps.SnotTrap;
using Gameplay.Projectiles.Views;
using UnityEngine;
using Zenject;
using Cursor = Assets.CodeBase.View.UI.Cursor;

namespace Gameplay.Projectiles
{
    public class CursorTrapProjectile : Projectile
    {
        public CursorZoneWatcher ZoneWatcher;
        public CursorTrapGenerator TrapGenerator;
        private Cursor _cursor;

        [Inject]
        private void Construct(Cursor cursor)
        {
            _cursor = cursor;
        }

        protected override void OnStart()
        {
            base.OnStart();
            ZoneWatcher.OnCursorEnter += OnCursorEnter;
        }

        private void OnCursorEnter(Vector3 pos)
        {
            if (!_cursor.IsTrapped)
            {
                // The generator is detached before Generate so it outlives the Destroy(gameObject)
                // call a few lines below.
                TrapGenerator.transform.SetParent(null, true);
                TrapGenerator.Generate();
            }

            if (DestroyFx != null)
                PlayDestroyFx();
            AffectAndNeutralize(null);
            Destroy(gameObject);
        }

        public override void DestroyWithFx()
        {
            if (DestroyFx == null)
            {
                Destroy(gameObject);
                return;
            }

            // Movement is stopped before the effect plays; the path without an effect destroys the
            // object at once.
            Stop();
            PlayDestroyFx();
            Destroy(gameObject);
        }

        protected override void PlayDestroyFx()
        {
            // Unparented so the effect keeps playing after the projectile's game object is
            // destroyed.
            DestroyFx.transform.SetParent(null, true);
            DestroyFx.PlayWithChildren(null);
        }

        public override void CleanUp()
        {
            base.CleanUp();
            ZoneWatcher.OnCursorEnter -= OnCursorEnter;
        }
    }
}
