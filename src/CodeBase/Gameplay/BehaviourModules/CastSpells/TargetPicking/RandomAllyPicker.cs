/*
 * Returns a one-element list with the Monster of a random living pack member, which may be the
 * caster itself.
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
  public class RandomAllyPicker : SpellTargetPicker
  {
    private EnemyPackController _enemyPack;

    [Inject]
    private void Construct(EnemyPackController enemyPack)
    {
      _enemyPack = enemyPack;
    }

    /// <summary>
    /// Unlike the except-self picker, this one picks the entry first and maps it to its Monster
    /// afterwards.
    /// </summary>
    public override List<IAffectable> GetTargets() =>
      new List<IAffectable>
      {
        #region query
        _enemyPack.ActivePack.Where(x =>
            !x.IsDestroyedOrNull())
          .PickRandom()
          .Monster
        #endregion
      };
  }
}
