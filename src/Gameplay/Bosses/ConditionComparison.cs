/*
 * Comparison operators for conditions; Equals is zero, so an unset value means equality.
 */
namespace Gameplay.Bosses
{
    public enum ConditionComparison
    {
        Equals,
        GreaterThan,
        LesserThan,
        GreaterOrEqualThan,
        LesserOrEqualThan,
    }
}
