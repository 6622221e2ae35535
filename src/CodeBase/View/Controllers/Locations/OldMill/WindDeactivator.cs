/*
 * A spawn point that stops the target's channeled attack when the player enters its trigger zone,
 * at most once until Respawn. On triggering, it switches the zone off and, if an activation point
 * is set, marks that point cleared. It registers with the location container on start and
 * unregisters when destroyed, and after progress loads, a cleared point keeps its zone off.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using Gameplay.Channeled;
using UnityEngine;
using Zenject;
using SpawnPoint = Assets.CodeBase.View.Controllers.Locations.SpawnPoint;

namespace CodeBase.View.Controllers.Locations.OldMill
{
  public class WindDeactivator : SpawnPoint
  {
    public GameObject Target;
    public BoxCollider2D TriggerZone;
    public SpawnPoint ActivationPoint;
    
    private ChanneledAttack _channeledAttack;

    /// <summary>
    /// Set on the first trigger, so Activate returns early until Respawn resets it.
    /// </summary>
    private bool _triggered;
    private LocationContainer _location;

    [Inject]
    private void Construct(LocationContainer location) {
      _location = location;
    }

    protected override void OnAwake() {
      base.OnAwake();
      _channeledAttack = Target.GetComponent<ChanneledAttack>();
    }

    protected override void OnStart() {
      base.OnStart();
      _location.RegisterSpawnPoint(this);
    }

    public void OnTriggerEnter2D(Collider2D collision) {
      if (!PlayerEntered(collision))
        return;
      
      Activate();
    }

    protected virtual void Activate() {
      if (_triggered)
        return;
      TriggerZone.enabled = false;
      _channeledAttack.Stop();
      _triggered = true;
      // For a WindActivator, being cleared keeps its zone off on later enables and progress loads.
      if (ActivationPoint)
        ActivationPoint.Cleared = true;
    }

    public override void Respawn() {
      _triggered = false;
      TriggerZone.enabled = true;
    }

    public override void LoadProgress(Assets.CodeBase.Data.ProgressData progress) {
      base.LoadProgress(progress);
      if (Cleared)
      {
        TriggerZone.enabled = false;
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
      Gizmos.color = new Color32(200, 200, 30, 100);
      // As in the activator, only the x scale sizes both axes of the drawn box.
      var localScale = transform.lossyScale.x;
      var pos =transform.position + (Vector3)(TriggerZone.offset * localScale);
      Vector2 scale = TriggerZone.size * localScale;
      Gizmos.DrawCube(pos, scale);
    }
  }
}
