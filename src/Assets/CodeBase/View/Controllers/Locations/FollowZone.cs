/*
 * Sets or clears the follow flag on a pack's entity as the player's trigger enters or leaves this
 * zone.
 */
using Assets.CodeBase.Common.Extensions;
using Gameplay.Components;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
  public class FollowZone : ControllerBase
  {
    public PackFollowingHero followingPack;
    public BoxCollider2D TriggerZone;
    
    public void OnTriggerEnter2D(Collider2D other)
    {
      // Only colliders on the PlayerTrigger layer count. While IsSafeEnabled on the entity returns
      // false, the flag is left unchanged.
      if (other.IsOfLayer("PlayerTrigger") && followingPack.Entity.IsSafeEnabled())
        followingPack.Entity.isFollowingPlayer = true;
    }
    public void OnTriggerExit2D(Collider2D other)
    {
      if (other.IsOfLayer("PlayerTrigger") && followingPack.Entity.IsSafeEnabled())
        followingPack.Entity.isFollowingPlayer = false;
    }
  }
}
