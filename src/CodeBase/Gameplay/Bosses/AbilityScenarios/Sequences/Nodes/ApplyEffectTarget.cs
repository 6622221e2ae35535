/*
 * Chooses who a sequence node applies an effect to: Self (0, the default), the hero, or the spawn
 * points.
 */
namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    public enum ApplyEffectTarget
    {
        Self = 0,
        Hero = 1,
        SpawnPoints = 2
    }
}
