/*
 * An Entitas system that also computes and returns a result through Evaluate.
 */
using Entitas;

namespace Common.Evaluation
{
    public interface IEvaluateSystem<out TResult> : ISystem
    {
        TResult Evaluate();
    }
}
