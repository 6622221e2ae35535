/*
 * A trigger zone that reacts when the player's trigger collider enters. If Target is hidden, it
 * shows Target. If Target is already visible, it plays the stage dialog found under Target. The
 * zone registers itself with the location as a spawn point. Respawn re-arms the trigger, restores
 * Target's starting visibility and resets the dialog's battle stop zone, and LoadProgress keeps a
 * cleared zone disarmed. Clearing comes from the first entry when Unique is set, or from the enemy
 * pack's Defeated event after an entry when ClearOnDefeated is set.
 */
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Zenject;
using Assets.CodeBase.Infrastructure;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
  public class ActivateOnPlayerEnter : SpawnPoint
  {
    public const string ZoneAsActorName = "dialogZone";
    private LocationContainer _dungeon;
    public GameObject Target;
    public BoxCollider2D TriggerZone;
    [Space(10)]
    public bool Unique;
    public bool ClearOnDefeated;
    public bool TriggerStaysActive;
    public bool DontAutoRegisterInDialog;
    public bool IgnoredInBattle;
    private EnemyPackController _enemyPack;
    private bool _targetIsActiveByDefault;
    private StageDialogController _stageDialog;
    private DialogActorController _actorController;

    [Inject]
    private void Construct(LocationContainer location, EnemyPackController enemyPack)
    {
      _dungeon = location;
      _enemyPack = enemyPack;
    }

    protected override void OnAwake()
    {
      base.OnAwake();
      // With the default search only active objects are returned, so an inactive Target yields
      // null here. A null result turns off both dialog registration and dialog playback for this
      // zone.
      _stageDialog = Target.GetComponentInChildren<StageDialogController>();

      AddSelfAsDialogActor();
    }

    protected override void OnStart()
    {
      base.OnStart();
      _dungeon.RegisterSpawnPoint(this);
      // For zones that are not Unique, every child minion, inactive ones included, is flagged to
      // survive battle cleanup.
      if (!Unique)
      {
        GetComponentsInChildren<MinionController>(true)
          .ForEach(x => x.DontDestroyOnBattleCleanup = true);
      }

      // Captured once at start. Respawn hides Target again only if it began hidden. A Target
      // swapped in later through SetObjectToActive keeps the value captured for the first object.
      _targetIsActiveByDefault = Target.activeSelf;
    }

    private void AddSelfAsDialogActor()
    {
      if (_stageDialog == null || DontAutoRegisterInDialog)
        return;
      
      InitActorComponent();
      _stageDialog.RegisterActor(_actorController);

      void InitActorComponent()
      {
        if (_actorController == null)
        {
          _actorController = gameObject
            .AddInjectedComponent<DialogActorController>()
            .With(x => x.ActorName = ZoneAsActorName)
            .With(x => x.ChildrenIgnoreVisibilityChanges = true);
        }
      }
    }

    protected override void OnDestroying()
    {
      _dungeon.UnregisterSpawnPoint(this);
      base.OnDestroying();
    }

    public override void Respawn()
    {
      TriggerZone.enabled = true;

      if (_targetIsActiveByDefault == false)
      {
        Target.SetActive(false);
      }

      ReactivateDialogStopZone();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
      if (!PlayerEntered(collision)) return;
      // With IgnoredInBattle set, an entry during a battle is dropped and the trigger stays
      // enabled, so a later entry can still fire.
      if (IgnoredInBattle && Game.Battle.HasBegan)
        return;

      OnPlayerEnters();
    }

    protected virtual void OnPlayerEnters()
    {
      WatchPackDefeated(ClearOnDefeated);
      Activate();

      if (Unique)
        Cleared = true;
    }

    protected virtual void Activate()
    {
      // A hidden Target is revealed. An already visible Target plays its dialog instead, but only
      // when no other dialog is running. Otherwise the trigger stays enabled so a later entry can
      // retry.
      if (Target.activeSelf == false)
      {
        Target.SetActive(true);
        DisableTriggerZone();
      }
      else
      {
        if (_stageDialog != null && !Game.HasActiveDialog)
        {
          _stageDialog.Play();
          DisableTriggerZone();
        }
      }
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
        TriggerZone.enabled = false;
    }

    private void ReactivateDialogStopZone()
    {
      if (_stageDialog != null && _stageDialog.BattleStopZone != null)
        _stageDialog.BattleStopZone.Reset();
    }

    private void WatchPackDefeated(bool when)
    {
      if (when == false)
        return;

      // Removing the handler before adding it keeps exactly one subscription, even when the player
      // enters several times before the pack is defeated.
      _enemyPack.Defeated -= Defeated;
      _enemyPack.Defeated += Defeated;
    }

    private void Defeated(string battleId)
    {
      // The handler detaches itself, so only the first Defeated after an entry clears the zone.
      _enemyPack.Defeated -= Defeated;
      Cleared = true;
    }

    private static bool PlayerEntered(Collider2D collision) => 
      collision.IsOfLayer("PlayerTrigger");

    public void SetObjectToActive(GameObject gameObject)
    {
      Target = gameObject;
    }
  }
}
