/*
 * Stamps each attack this behaviour sets up with the leg that ElementSpiderBehaviour last stored.
 */
using Entitas;
using Gameplay.BehaviourModules.Common;

namespace Gameplay.Bosses.Challenge.ElementSpider
{
  public class ElementSpiderAttackBehaviour : AttackBehaviour
  {
    public ElementSpiderBehaviour SpiderBehaviour;

    protected override AttackEntity SetupAttackEntity() => 
      base.SetupAttackEntity()
        .ReplaceElementalLeg(SpiderBehaviour.ChosenLeg);
  }
}
