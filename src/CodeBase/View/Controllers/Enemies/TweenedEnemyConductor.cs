/*
 * Overrides PlayHit so each hit restarts every listed DOTween animation from its start, one after
 * another in list order.
 */
using System.Collections.Generic;
using Assets.CodeBase.View.Controllers.Enemies;
using DG.Tweening;
using View.Controllers.Enemies;

namespace CodeBase.View.Controllers.Enemies
{
  public class TweenedEnemyConductor : EnemyConductor
  {
    public List<DOTweenAnimation> HitAnimations;

    public override void PlayHit()
    {
      foreach (DOTweenAnimation animation in HitAnimations)
        animation.DORestart();
    }
  }
}
