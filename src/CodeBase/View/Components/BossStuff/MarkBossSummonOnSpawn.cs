/*
 * Watches a Spawner and flags each spawned minion as boss-dependant and a summon. The subscription
 * made at start is removed in CleanUp.
 */
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;

namespace CodeBase.View.Components.BossStuff
{
  public class MarkBossSummonOnSpawn : ControllerBase
  {
    public Spawner Spawner;

    protected override void OnStart()
    {
      base.OnStart();
      Spawner.Spawned += MarkBossDependant;
    }

    private void MarkBossDependant(GameObject obj)
    {
      var minionController = obj.GetComponent<MinionController>();
      // Spawned objects without a MinionController are ignored.
      if (!minionController)
        return;
      
      minionController.MinionEntity.isBossDependant = true;
      minionController.MinionEntity.isSummon = true;
    }

    public override void CleanUp()
    {
      base.CleanUp();
      
      // Unity's overloaded bool check skips unsubscribing when the Spawner has already been
      // destroyed.
      if(Spawner)
        Spawner.Spawned -= MarkBossDependant;
    }
  }
}
