/*
 * Springs the cursor trap on the first fast-strike hit the linked monster takes. Unless the cursor
 * is already trapped, it detaches the generator from its parent, keeping its world position, and
 * runs Generate.
 */
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.BossFight;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Traps.SnotTrap
{
    using Cursor = Assets.CodeBase.View.UI.Cursor;
    public class CursorTrapOnHit : EnemyDependant
    {
        public CursorTrapGenerator CursorTrapGenerator;
        private Cursor _cursor;
        private bool _trapActivated;

        [Inject]
        private void Construct(Cursor cursor)
        {
            _cursor = cursor;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Monster.DamageTaken += OnHit;
        }
        
        private void OnHit(TakenDamage damageTaken)
        {
            if (_trapActivated) 
                return;

            if (damageTaken.Origin != DamageOrigin.FastStrike) 
                return;

            if (!_cursor.IsTrapped)
            {
                CursorTrapGenerator.transform.SetParent(null, true);
                CursorTrapGenerator.Generate();
            }

            // This is set even when the cursor was already trapped, so the component reacts to at
            // most one fast strike.
            _trapActivated = true;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            Monster.DamageTaken -= OnHit;
        }
    }
}
