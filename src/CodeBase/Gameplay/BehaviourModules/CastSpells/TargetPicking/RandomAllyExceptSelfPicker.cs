/*
 * Returns a one-element list with a random living pack member other than Owner.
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
  public class RandomAllyExceptSelfPicker : SpellTargetPicker
  {
    private EnemyPackController _enemyPack;

    [Inject]
    private void Construct(EnemyPackController enemyPack)
    {
      _enemyPack = enemyPack;
    }

    public override List<IAffectable> GetTargets()
    {
      var result = new List<IAffectable>();
      // Owner is removed after the entries are mapped to their Monster, so it is compared against
      // Monster values. Except also drops duplicate entries, because it returns distinct elements.
      result.Add(
        _enemyPack.ActivePack.Where(x =>
            !x.IsDestroyedOrNull())
          .Select(x => x.Monster)
          .Except(new[] { Owner })
          .PickRandom()
      );
      return result;
    }
  }
}
