/*
 * Counts the damage the boss takes during an invisible phase and raises an appear request on a
 * boss-dependant entity once the total passes DamageThreshold. It also drives the shape's shader
 * "_Value" and "_Zoom" from the route's move phase.
 */
namespace Gameplay.Bosses.Magician.Behaviours {
  using CodeBase.Gameplay.Common.Behaviours;
  using Midgets;
  using Combat.Attacks;
  using UnityEngine;

  public class MagicianInvisibleShape : RoutedMoveMinion {
    private static readonly int Value = Shader.PropertyToID("_Value");
    private static readonly int Zoom = Shader.PropertyToID("_Zoom");

    public float DamageThreshold { get; set; }

    public MeshRenderer EffectRenderer;

    public float EffectZoom = -0.0708f;
    public float EffectValue = 0.593f;
    
    private Vector3 _lastFramePosition;
    private float _phaseDamageTaken;

    protected override void OnStart() {
      base.OnStart();
      Parent.Monster.DamageTaken += DamageTaken;
    }

    private void DamageTaken(TakenDamage takenDamage) {
      // Hits below 1 count as zero. With a threshold of 2, hits of 0.5, 1.5 and 1 give totals of
      // 0, 1.5 and 2.5, so the third hit raises the request.
      _phaseDamageTaken += takenDamage.ActualDamage < 1f ? 0f : takenDamage.ActualDamage;
      
      if (_phaseDamageTaken > DamageThreshold) {
        // Every hit beyond the threshold creates another request. MagicianAppearSystem destroys
        // all of them once it acts.
        CreateBossEntity.AsBossDependant().isAppearRequest = true;
      }
    }

    protected override void OnEnabled() {
      base.OnEnabled();
      
      // Enabling the shape starts the count at zero. InvisibleShapeRouteStartSystem also resets it
      // when a route starts.
      ResetDamageTaken();
    }

    public override void SetMovePhase(float phase) {
      // The effect peaks at phase 0.5 and fades to 0 at the ends. At phase 0 or 1, 0.5^8 * 256 =
      // 1, so the power is 0.
      SetEffectValue(1 - Mathf.Pow(phase - 0.5f, 8) * 256);
    }
    
    public void ResetDamageTaken() {
      _phaseDamageTaken = 0;
    }

    protected override void OnDestroying() {
      base.OnDestroying();      
      Parent.Monster.DamageTaken -= DamageTaken;
    }

    private void SetEffectValue(float power) {
      EffectRenderer.material.SetFloat(Value, EffectValue * power);
      EffectRenderer.material.SetFloat(Zoom, EffectZoom * power);
    }
  }
}
