/*
 * Enum naming effect categories; Unknown is the default value zero.
 */
namespace CodeBase.StaticData.Repositories.Effects
{
    public enum EffectCategory
    {
        Unknown,
        Positive,
        Negative,
        Orange,
        Purple,
    }
}
