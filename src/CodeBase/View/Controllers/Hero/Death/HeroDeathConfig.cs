/*
 * Asset that holds the death screen prefab and the death setups. SetupFor returns the first setup
 * whose kind matches, or else Setups[0], which throws if the list is empty.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.View.Controllers.Hero.Death
{
  [CreateAssetMenu(menuName = "Greedventory/Hero Death Config")]
  public class HeroDeathConfig : SerializedScriptableObject
  {
    public DeathScreenController DeathScreenPref;
    public List<DeathSetup> Setups;

    public DeathSetup SetupFor(DeathKind deathKind)
    {
      return Setups.Find(x => x.DeathKind == deathKind) ?? Setups[0];
    }
  }
}
