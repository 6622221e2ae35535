/*
 * May give an item one unique effect, with a chance that rises with rarity. Items with
 * FixedEffects are skipped. Otherwise a roll is checked against the rarity-based probability, and
 * on success each generator's Prepare filters the candidates. One random candidate then generates
 * its effect. The generator instances live in a field and are reused for every item.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Gameplay.Managers.Loot.StatGenerator;
using UnityEngine;

using Random = UnityEngine.Random;

namespace Gameplay.Managers.Loot
{
  public class UniqueEffectRandomizer : IStatsRandomizer
  {
    private RandomStatGenerator[] _generators = new RandomStatGenerator[]
    {
      new OneHpLifeStatGenerator(),
      new PhoenixSoulStatGenerator(),
      new LifeOnKillGenerator(),
      new StunningBlowStatGenerator()
    };
    
    public void Randomize(Item item)
    {
      if (item.FixedEffects)
        return;
      
      ApplyUniqueEffect(item);
    }

    private void ApplyUniqueEffect(Item item)
    {
      // Random.value lies between 0 and 1, so the effect is applied with roughly the chance
      // Probability returns.
      if (Random.value > Probability(item))
        return;
      
      // Prepare is called on every generator for every item that passes the roll, so any state a
      // generator keeps in Prepare reflects this item.
      var suitableGenerators = GetSuitableGenerators(item);
      
      if (suitableGenerators.Count == 0)
        return;

      var effect = suitableGenerators.PickRandom();
      
      // A budget of float.MaxValue means the weight cost never stops the chosen effect, and the
      // returned weight is ignored.
      effect.Generate(item, float.MaxValue);
    }

    private List<RandomStatGenerator> GetSuitableGenerators(Item item) => 
      _generators.Where(generator => generator.Prepare(item)).ToList();

    /// <summary>
    /// The chance is 0.1 plus 0.05 per rarity integer. A rarity value of 2 gives 0.2.
    /// </summary>
    private float Probability(Item item) => 0.1f + 0.05f * (int)item.ItemRarity;
  }
}
