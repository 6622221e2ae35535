using System;
using Assets.CodeBase.View.Controllers.Enemies;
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
    /// More than one entry means at least one member besides a single caster. The count includes
    /// destroyed entries, because nothing here filters them.
    /// </summary>
    public override bool Satisfied()
    {
      return _enemyPack.ActivePack.Count > 1;
    }
  }
}
