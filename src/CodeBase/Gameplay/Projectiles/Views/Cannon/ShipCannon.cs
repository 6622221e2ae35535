/*
 * Fires a cannonball. It spawns the prefab at the cannon origin, sets the projectile origin and
 * ghost ship, attaches a boss-dependent component, and launches only after that, because Launch
 * uses the ship's transform.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using Assets.CodeBase.Infrastructure;
using CodeBase.View.Components.BossStuff;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace CodeBase.Gameplay.Projectiles.Views.Cannon
{
  public class ShipCannon : ControllerBase
  {
    public CannonBall CannonBallPrefab;
    public Transform CannonOrigin;
    public GhostShipBehaviour GhostShip;

    public void Shoot() => 
      Injected.Instantiate(CannonBallPrefab, CannonOrigin.position, Quaternion.identity)
        .With(x => x.ProjectileFromBackground.Origin = CannonOrigin)
        .With(x => x.Ship = GhostShip)
        .With(x => x.AddComponent<BossDependantGameObject>()).Launch();
  }
}
