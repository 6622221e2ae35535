/*
 * Gives an enemy a polygon hitbox and registers that hitbox on the enemy's entity. On start, it
 * spawns a collider from a shared prefab if none is assigned, copies this object's layer and tag
 * onto it, and syncs its points with the monster data. It then applies the forced scale, switches
 * the collider on and stores it on the entity. CleanUp removes the entity's hit detector and drops
 * the collider.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Abstract;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies {
  public class EnemyHitDetector : EnemyDependant, IHitDetector {
    public PolygonCollider2D HitBoxCollider;

    public Collider2D Hitbox => HitBoxCollider;

    protected override void OnStart() {
      base.OnStart();
      InitializeHitbox();
    }

    public Transform NailedFxParent() => Parent.NailedTransform;
    public Transform LockTarget() => Hitbox.transform;

    /// <summary>
    /// The steps must run in this order: the collider has to exist before it is configured, and it
    /// is activated and handed to the entity only once its tag, layer, shape and scale are set.
    /// </summary>
    public void InitializeHitbox() {
      if (!HitBoxCollider) {
        InstantiateCollider();
      }

      SetTagAndLayer();
      SetVerticesIfNeeded();
      ScaleHitbox();
      Activate();
    }

    /// <summary>
    /// The first call stores the collider's own points on the monster; later calls overwrite the
    /// collider with those points, so hitboxes built for the same Monster share one shape.
    /// </summary>
    private void SetVerticesIfNeeded() {
      void ReadFromActiveCollider() {
        Monster.HitboxVertices = HitBoxCollider.points;
      }

      if (Monster.HitboxVertices == null) {
        ReadFromActiveCollider();
      } else {
        HitBoxCollider.points = Monster.HitboxVertices;
      }
    }

    private void Activate() {
      HitBoxCollider.gameObject.SetActive(true);
      Parent.MinionEntity.ReplaceHitDetector(HitBoxCollider);
    }

    private void ScaleHitbox() {
      if (Monster.ForcedScale.HasValue) {
        HitBoxCollider.transform.Scale(Monster.ForcedScale.Value);
      }
    }

    private void SetTagAndLayer() {
      HitBoxCollider.gameObject.layer = gameObject.layer;
      HitBoxCollider.gameObject.tag = gameObject.tag;
    }

    /// <summary>
    /// The collider is spawned inactive and stays hidden until Activate runs at the end of
    /// InitializeHitbox.
    /// </summary>
    private void InstantiateCollider() {
      GameObject hitboxGraphicsRootInst = Instantiate(Common.Game.Battle.HittableCollidePref);
      hitboxGraphicsRootInst.transform.SetParent(transform);
      hitboxGraphicsRootInst.transform.localPosition = Vector3.zero;
      hitboxGraphicsRootInst.transform.localScale = new Vector3(1, 1, 1);
      hitboxGraphicsRootInst.transform.rotation = Parent.transform.rotation;
      HitBoxCollider = hitboxGraphicsRootInst.GetComponent<PolygonCollider2D>();
      HitBoxCollider.gameObject.SetActive(false);
    }

    public override void CleanUp() {
      base.CleanUp();

      // The entity's hit detector is removed only when an entity exists and actually holds one.
      if (Parent.MinionEntity != null && Parent.MinionEntity.hasHitDetector) {
        Parent.MinionEntity.RemoveHitDetector();
      }
      
      Destroy(HitBoxCollider);
      HitBoxCollider = null;
    }
  }
}
