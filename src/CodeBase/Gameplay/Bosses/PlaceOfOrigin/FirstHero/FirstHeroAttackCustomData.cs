/*
 * Node custom data flag that marks an attack as a crystal sword attack. Both first hero avatar
 * classes read this flag.
 */
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [System.Serializable]
    public class FirstHeroAttackCustomData : NodeCustomData
    {
        public bool IsCrystalSwordAttack;

        public override string ToString()
        {
            return $"First Hero {(IsCrystalSwordAttack ? "Crystal Sword" : "")} Attack";
        }
    }
}
