/*
 * Holds a minimum and a maximum count for randomized spawning.
 */
namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs
{
    public class RandomSpawnSettings
    {
        public int Min;
        public int Max;
    }
}
