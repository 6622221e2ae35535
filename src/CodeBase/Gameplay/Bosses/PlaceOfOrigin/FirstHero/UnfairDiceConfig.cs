/*
 * Holds the die faces for the first hero and for the hero; SetFairNumbers replaces both lists with
 * 1 to 20 in order, each face appearing once.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero {
  [CreateAssetMenu(menuName = "Greedventory/unfairDiceConfig", fileName = "unfairDiceConfig")]
  public class UnfairDiceConfig : SerializedScriptableObject {
    public List<int> FirstHeroValues;
    public List<int> HeroValues;

    public void SetFairNumbers() {
      FirstHeroValues = new List<int>();
      HeroValues = new List<int>();
      for (int i = 1; i <= 20; i++) {
        FirstHeroValues.Add(i);
        HeroValues.Add(i);
      }
    }
  }
}
