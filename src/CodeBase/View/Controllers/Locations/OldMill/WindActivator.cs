/*
 * A spawn point that starts a wind attack when the player enters its trigger zone. The target
 * object is shown, its auto-channel attack is started and the zone is switched off, so it fires
 * once. The point registers with the location container on start and unregisters when destroyed.
 * Respawn cancels the channel and restores the untriggered state, while a cleared point keeps its
 * zone off both when enabled and when progress loads.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers.Locations.OldMill
{
  public class WindActivator : SpawnPoint
  {
    public GameObject Target;
    public BoxCollider2D TriggerZone;
    
    private global::Gameplay.Channeled.ChanneledAttack _channeledAttack;

    private LocationContainer _location;

    [Inject]
    private void Construct(LocationContainer location) {
      _location = location;
    }

    protected override void OnAwake() {
      base.OnAwake();
      _channeledAttack = Target.GetComponent<global::Gameplay.Channeled.ChanneledAttack>();
    }

    protected override void OnStart() {
      base.OnStart();
      _location.RegisterSpawnPoint(this);
    }

    protected override void OnEnabled() {
      base.OnEnabled();
      if (Cleared)
        return;
      
      // A cleared point stays inert, and only uncleared ones re-arm the zone when enabled.
      TriggerZone.enabled = true;
    }

    public override void Respawn() {
      _channeledAttack.Cancel();
      TriggerZone.enabled = true;
      Target.SetActive(false);
      // The animated self-deactivators under the target are rewound and disabled, so they are
      // reset while the target is hidden.
      foreach (var c in Target.GetComponentsInChildren<Components.SelfDeactivateAnimated>()) {
        c.Rewind();
        c.enabled = false;
      }
    }

    public void OnTriggerEnter2D(Collider2D collision) {
      if (!PlayerEntered(collision))
        return;
      
      Activate();
    }

    protected virtual void Activate() {
      Target.SetActive(true);
      Target.GetComponent<Gameplay.BehaviourModules.Common.AutoChannelAttack>().StartChannel();
      TriggerZone.enabled = false;
    }

    public override void LoadProgress(ProgressData progress) {
      base.LoadProgress(progress);
      if (Cleared)
      {
        TriggerZone.enabled = false;
        Target.SetActive(false);
      }
    }

    private static bool PlayerEntered(Collider2D collision) => collision.IsOfLayer("PlayerTrigger");

    protected override void OnDestroying() {
      _location.UnregisterSpawnPoint(this);
      base.OnDestroying();
    }

    private void OnDrawGizmos() {
        if (!TriggerZone)
          return;
        Gizmos.color = new Color32(30, 200, 30, 100);
        // Only the x scale is used, for both axes of the drawn box.
        var localScale = transform.lossyScale.x;
        var pos =transform.position + (Vector3)(TriggerZone.offset * localScale);
        Vector2 scale = TriggerZone.size * localScale;
        Gizmos.DrawCube(pos, scale);
    }
  }
}
