/*
 * Makes a one-shot backup save when the player's trigger enters this collider. The first entry
 * from the "PlayerTrigger" layer disables Trigger and asks ISaveGameService to back up at the
 * current position. In the editor it draws the collider's area as a cyan wire box.
 */
using Assets.CodeBase.Common.Extensions;
using Data.Services;
using UnityEngine;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class BackupPoint : ControllerBase
    {
        public Collider2D Trigger;

        private ISaveGameService _saveGameService;

        [Inject]
        public void Construct(ISaveGameService saveGameService)
        {
            _saveGameService = saveGameService;
        }
        
        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (!collision.IsOfLayer("PlayerTrigger"))
                return;
            
            // Disabling the collider before saving stops later contacts from repeating the backup.
            Trigger.enabled = false;
            _saveGameService.DoBackupAtCurrentPosition();
        }

        private void OnDrawGizmos()
        {
            if (!Trigger)
                return;
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube((Vector3)((Vector2)transform.position + Trigger.offset), Trigger.bounds.size);
            Gizmos.color = Color.white;
        }
    }
}
