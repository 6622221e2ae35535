/*
 * Exposes the hero's polygon collider as the IHitDetector hitbox and forwards NailedFxParent to
 * HeroController's BodyNailedTransform.
 */
using Assets.CodeBase.View.Abstract;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace CodeBase.View.Controllers.Hero
{
  public class HeroHitDetector : ControllerBase, IHitDetector
  {
    public PolygonCollider2D HitBoxCollider;
    public HeroController Hero;

    public Collider2D Hitbox => HitBoxCollider;

    public new Transform NailedFxParent() => Hero.NailedFxParent();
  }
}
