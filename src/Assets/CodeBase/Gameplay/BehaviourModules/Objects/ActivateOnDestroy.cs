/*
 * Watches the kill event of the destructible object's parent. When it fires, this spawn point is
 * marked cleared and ToActive is switched on. Loading a save where the point is cleared gives the
 * same result again: the destructible is already gone and ToActive already shows. The subscription
 * is made in OnStart and removed in CleanUp.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Infrastructure.Identifiers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.StageDialogs;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
  [RequireComponent(typeof(UniqueId))]
  public class ActivateOnDestroy : SpawnPoint
  {
    public DestructableObject DestructableObject;
    public GameObject ToActive;

    public override void Respawn()
    {
      
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      if (DestructableObject == null)
        DestructableObject = GetComponent<DestructableObject>();
    }

    protected override void OnStart()
    {
      base.OnStart();
      DestructableObject.Parent.MonsterKilled += OnSubDestroyed;
    }

    private void OnSubDestroyed(MonsterKilledArgs e) => Activate();

    private void Activate()
    {
      Cleared = true;
      AdjustParentIfWillBeDestroyed();
      ToActive.SetActive(true);
    }

    private void AdjustParentIfWillBeDestroyed()
    {
      // Only a direct child is moved up, because destroying the destructible's object would
      // otherwise also destroy this one.
      if (transform.parent == DestructableObject.transform)
      {
        transform.SetParent(DestructableObject.transform.parent);
      }
    }

    public override void CleanUp()
    {
      DestructableObject.Parent.MonsterKilled -= OnSubDestroyed;
      base.CleanUp();
    }

    public override void LoadProgress(ProgressData progress)
    {
      base.LoadProgress(progress);
      if (Cleared == false)
        return;
      
      // A cleared save removes the destructible's object here unless it is flagged to handle that
      // itself. In that case only its destruction effect plays.
      if (DestructableObject.DestroyOnMonsterSubKilled == false)
        Destroy(DestructableObject.gameObject);
      else
        DestructableObject.PlayDestructFx();
      
      Activate();
    }
  }
}
