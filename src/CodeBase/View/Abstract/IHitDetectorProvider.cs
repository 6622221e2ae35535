/*
 * Lets an implementer hand out an IHitDetector through a single getter call.
 */
using Assets.CodeBase.View.Abstract;

namespace CodeBase.View.Abstract
{
    public interface IHitDetectorProvider
    {
        IHitDetector GetHitDetector();
    }
}
