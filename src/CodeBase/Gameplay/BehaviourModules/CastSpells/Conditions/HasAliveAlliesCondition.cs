using System;
using System.Linq;
using Assets.CodeBase.View.Controllers.Enemies;
using Common.Extensions;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells.Conditions
{
  [Serializable]
  public class HasAliveAlliesCondition : SpellCondition
  {
    private EnemyPackController _enemyPack;

    [Inject]
    private void Construct(EnemyPackController enemyPack)
    {
      _enemyPack = enemyPack;
    }

    /// <summary>
    /// More than one entry means at least one member besides a single caster. Destroyed entries
    /// are not counted, as the ally pickers skip them.
    /// </summary>
    public override bool Satisfied()
    {
      return _enemyPack.ActivePack.Count(x => !x.IsDestroyedOrNull()) > 1;
    }
  }
}
