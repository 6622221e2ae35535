/*
 * Where an Fx is placed; numbered from one, so zero has no name.
 */
namespace Mechanics
{
    public enum FxTarget
    {
        Custom = 1,
        Hero = 2,
        MousePos = 3,
        EffectTarget = 4,
        SkillTarget = 5
    }
}
