/*
 * Returns true when any entry of the active enemy pack has a current HP percentage at or below
 * HpPercThreshold. An empty pack gives false.
 */
using System;
using System.Linq;
using Assets.CodeBase.View.Controllers.Enemies;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells.Conditions
{
  [Serializable]
  public class AllyHpPercentageCondition : SpellCondition
  {
    private EnemyPackController _enemyPack;

    [Inject]
    private void Construct(EnemyPackController enemyPack)
    {
      _enemyPack = enemyPack;
    }

    public float HpPercThreshold;

    public override bool Satisfied()
    {
      return _enemyPack.ActivePack.Any(x => x.Monster.CurrentHpPercentage <= HpPercThreshold);
    }
  }
}
