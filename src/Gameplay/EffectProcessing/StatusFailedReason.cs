/*
 * Why a status failed to apply; Unknown is zero and Immunity is one.
 */
namespace Gameplay.EffectProcessing
{
    public enum StatusFailedReason
    {
        Unknown,
        Immunity
    }
}
