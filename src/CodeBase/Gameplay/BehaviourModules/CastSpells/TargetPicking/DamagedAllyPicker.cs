/*
 * Returns a one-element list with the living pack member whose current HP percentage is lowest.
 * Destroyed entries are skipped, and the caster itself is not excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Controllers.Enemies;
using Common.Extensions;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.CastSpells.TargetPicking
{
  [Serializable]
  public class DamagedAllyPicker : SpellTargetPicker
  {
    private EnemyPackController _enemyPack;

    [Inject]
    private void Construct(EnemyPackController enemyPack)
    {
      _enemyPack = enemyPack;
    }

    /// <summary>
    /// Example: entries at 0.8, at 0.35 and one destroyed give the Monster of the 0.35 entry.
    /// </summary>
    public override List<IAffectable> GetTargets() =>
      new List<IAffectable>()
      {
        #region query
        _enemyPack.ActivePack.Where(x =>
            !x.IsDestroyedOrNull())
          .FindMin(x => x.Monster.CurrentHpPercentage)
          .Monster
        #endregion
      };
  }
}
