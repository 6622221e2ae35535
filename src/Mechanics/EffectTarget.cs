/*
 * Effect targets numbered from one; zero, the default, has no name.
 */
namespace Mechanics
{
    public enum EffectTarget
    {
        Self = 1,
        Any = 2,
        Player = 3,
        Target = 4,
        SpellMainEffectTarget = 5,
        SpellCaster = 6
    }
}
