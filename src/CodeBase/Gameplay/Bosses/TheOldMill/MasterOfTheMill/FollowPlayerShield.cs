/*
 * Keeps a collider attached to the player's cursor shield, and enables it only while the shield is
 * held.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using View.Controllers.HoldingSkills;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class FollowPlayerShield : ControllerBase
    {
        public Collider2D Collider;
        
        private CursorShield _shield;
        
        protected override void OnAwake()
        {
            base.OnAwake();
            _shield = Game.CursorShield;
        }

        private void FixedUpdate()
        {
            // Synced every physics step, so both the position and the collider state follow the
            // shield.
            transform.position = _shield.ShieldPosition;
            Collider.enabled = _shield.Holding;
        }
    }
}
