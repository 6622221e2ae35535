/*
 * Keeps a target object hidden until a pack is defeated, then shows it and plays its dialog if no
 * other dialog is running. On start it registers with the location as a spawn point and subscribes
 * to the pack's Defeated event. On destroy it undoes both. Respawn hides the target again only if
 * it started inactive, and resets the dialog's battle stop zone.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Objects
{
  public class ActivateOnDefeated : SpawnPoint
  {
    public GameObject Target;
    public PackSpawn PackToDefeat;

    private LocationContainer _location;
    private Assets.CodeBase.View.Controllers.StageDialogs.StageDialogController _targetDialog;
    private bool _targetIsActiveByDefault;
    

    [Inject]
    private void Construct(LocationContainer location) => 
      _location = location;

    protected override void OnStart()
    {
      base.OnStart();
      _location.RegisterSpawnPoint(this);
      _targetDialog = Target.GetComponentInChildren<Assets.CodeBase.View.Controllers.StageDialogs.StageDialogController>();
      // This is read once at start, so Respawn restores the scene's initial visibility rather than
      // whatever state the target reached later.
      _targetIsActiveByDefault = Target.activeSelf;
      PackToDefeat.Defeated += OnDefeated;
    }

    protected override void OnDestroying()
    {
      _location.UnregisterSpawnPoint(this);
      PackToDefeat.Defeated -= OnDefeated;
      base.OnDestroying();
    }

    public override void Respawn()
    {
      if (_targetIsActiveByDefault == false) 
        Target.SetActive(false);
      
      ReactivateDialogStopZone();
    }

    private void OnDefeated()
    {
      if (Target.activeSelf == false)
        Target.SetActive(true);
      
      if (Game.HasActiveDialog == false && _targetDialog != null)
        _targetDialog.Play();
    }
    
    private void ReactivateDialogStopZone()
    {
      if (_targetDialog != null && _targetDialog.BattleStopZone != null)
        _targetDialog.BattleStopZone.Reset();
    }
  }
}
