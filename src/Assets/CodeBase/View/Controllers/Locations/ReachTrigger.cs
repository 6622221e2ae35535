/*
 * Marks a following pack's entity as reached when the player's trigger enters this zone.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class ReachTrigger : ControllerBase
  {
    public PackFollowingHero followingPack;
    public BoxCollider2D TriggerZone;
    
    public void OnTriggerEnter2D(Collider2D other)
    {
      if (other.IsOfLayer("PlayerTrigger"))
      {
        // Entries are ignored while the pack's PackSpawn is inactive.
        if (!followingPack.PackSpawn.Active)
          return;

        followingPack.Entity.isReached = true;
      }
    }
  }
}
