/*
 * Pairs a reference-type item with a float weight for weighted random choice.
 */
namespace Common.Random
{
    public interface IWeightable<out T>
        where T : class
    {
        float Weight { get; }
        T Item { get; }
    }
}
