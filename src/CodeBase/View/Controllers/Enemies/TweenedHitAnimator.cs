/*
 * Restarts every listed DOTween animation each time Monster raises DamageTaken. It subscribes in
 * OnStart, and CleanUp unsubscribes only when Monster is set, so cleaning up before Monster is
 * assigned does not dereference null.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using DG.Tweening;
using Gameplay.Combat.Attacks;

namespace CodeBase.View.Controllers.Enemies
{
  public class TweenedHitAnimator : EnemyDependant
  {
    public List<DOTweenAnimation> HitAnimations;

    protected override void OnStart()
    {
      base.OnStart();
      Monster.DamageTaken += PlayHit;
    }

    private void PlayHit(TakenDamage takenDamage)
    {
      foreach (DOTweenAnimation animation in HitAnimations)
        animation.DORestart();
    }

    public override void CleanUp()
    {
      base.CleanUp();
      if (Monster != null)
        Monster.DamageTaken -= PlayHit;
    }
  }
}
