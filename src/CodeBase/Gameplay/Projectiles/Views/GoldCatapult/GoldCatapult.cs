/*
 * Runs a catapult that holds a bag of gold and throws gold projectiles at the hero. Start rolls
 * the amount shown in the ground container, and Launch plays fx and hides that container. Toss
 * computes an arc force toward the hero's current position and spawns a projectile that carries
 * the gold range and applies the reach effects where it lands. Once OnGoldTaken runs, the catapult
 * shows an empty sprite and both Launch and Toss do nothing.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.Loot;
using Common;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.Projectiles;
using UnityEngine;
using View.Components.VisualFx;
using Zenject;

namespace CodeBase.Gameplay.Projectiles.Views.GoldCatapult
{
  public class GoldCatapult : MonoBehaviour
  {
    public Transform Origin;
    public GoldProjectile ProjectilePrefab;
    public List<EffectDescription> OnReachEffects;

    [Header("Tossing")]
    public float HorizontalSpeed = 5f;
    public float SpeedVariation = 3f;
    public float Torque = 0.2f;

    public FloatValue Gold = new FloatValue(2f, 8f);
    private HeroController _hero;
    public GroundGoldContainer GroundGoldContainer;

    [Inject]
    private void Inject(HeroController hero) => 
      _hero = hero;

    private void Start()
    {
      // The rolled float is truncated; each projectile receives the range itself and rolls its own
      // amount.
      GroundGoldContainer.Gold = (int)Gold.Value();
    }

    public VisualFx LaunchFx;

    public void Launch()
    {
      if (_bagIsTaken)
        return;
      LaunchFx.Play();
        
      GroundGoldContainer.DeactivateGameObject();
    }

    public void Toss()
    {
      if (_bagIsTaken)
        return;
      Vector2 targetPosition = _hero.WorldPositionXY;
      Vector2 catapultPosition = Origin.position.XY();
      // Random spread around HorizontalSpeed: with 5 and 3, the speed falls between 3.5 and 6.5.
      float horizontalSpeed = HorizontalSpeed + Random.Range(-SpeedVariation / 2, SpeedVariation / 2);
      
      Vector2 force = ProjectileCalculation.TossForce(targetPosition, catapultPosition, horizontalSpeed);
      
      GoldProjectile projectile = Injected.Instantiate(ProjectilePrefab, Origin.position, Quaternion.identity);
      projectile.Gold = Gold;
      projectile.ArcThrow(force, AffectOnReach, Torque);
    }

    public Sprite EmptySprite;
    private bool _bagIsTaken;
    public SpriteRenderer CatapultRenderer;

    private void AffectOnReach(Vector3 reachedWorldPos, Collider2D col)
    {
      // Each listed effect is created at the reach point with the environment as producer; a null
      // or empty list does nothing.
      if (OnReachEffects.IsNullOrEmpty())
        return;
      foreach (EffectDescription effect in OnReachEffects)
      {
        CreateEffectEntity.AsEffect(effect, EnvironmentProducer.Instance, reachedWorldPos, true, 0);
      }
    }

    public void OnGoldTaken()
    {
      // The container is cleared here, which is why _bagIsTaken must keep Launch from touching it
      // afterward.
      GroundGoldContainer = null;
      CatapultRenderer.sprite = EmptySprite;
      _bagIsTaken = true;
    }
  }
}
