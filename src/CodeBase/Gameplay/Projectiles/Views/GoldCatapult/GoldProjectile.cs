/*
 * A projectile that, DropDelay seconds after being destroyed with fx, takes a gold loot container
 * from the shared pool and drops it up and to the left of the projectile's position. The amount is
 * rolled from Gold at drop time and truncated to int.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using Common;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Projectiles.Views;
using UnityEngine;

namespace CodeBase.Gameplay.Projectiles.Views.GoldCatapult
{
  public class GoldProjectile : Projectile
  {
    public FloatValue Gold;
    public float DropDelay = 0.5f;

    public override void DestroyWithFx()
    {
      base.DestroyWithFx();
      Delay.For(DropDelay, DropGold);
    }

    private void DropGold()
    {
      Vector2 position = transform.position.XY() + new Vector2(-0.75f, 0.4f);
      EnemyPackController.GoldLootContainerPool.Get()
        .Drop(position, (int)Gold.Value(), true);
    }
  }
}
