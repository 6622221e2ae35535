/*
 * Spawn-point trigger that fires OnEnter when the player's trigger collider enters, but only if
 * the player's aggregated choices include all the choices set here. Unique marks the point
 * cleared. Unless TriggerStaysActive is set, the zone is disabled after firing and stays disabled
 * when loaded progress says it is cleared. Respawn re-enables the zone.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.Locations;
using CodeBase.Data.Knowledge;
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    public class EventOnPlayerEnterByChoice : SpawnPoint
    {
        public UnityEvent OnEnter;
        public Choices Choices;
        public bool TriggerStaysActive;
        public BoxCollider2D TriggerZone;
        
        [Space(10)]
        public bool Unique;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (!PlayerEntered(collision)) return;
            OnPlayerEnters();
        }

        private void OnPlayerEnters()
        {
            if (!Player.Knowledge.Choices.Aggregated.ContainsAll(Choices.Aggregated))
                return;
            
            if (Unique)
                Cleared = true;
            
            OnEnter?.Invoke();
            // Runs after the event, so listeners still see the zone enabled. A zone left active
            // fires again on each new player entry.
            DisableTriggerZone();
        }

        private static bool PlayerEntered(Collider2D collision)
        {
            return collision.IsOfLayer("PlayerTrigger");
        }

        public override void Respawn()
        {
            TriggerZone.enabled = true;
        }

        private void DisableTriggerZone()
        {
            if (!TriggerStaysActive)
                TriggerZone.enabled = false;
        }

        public override void LoadProgress(ProgressData progress)
        {
            base.LoadProgress(progress);
            if (Cleared && !TriggerStaysActive)
            {
                TriggerZone.enabled = false;
            }
        }
    }
}
