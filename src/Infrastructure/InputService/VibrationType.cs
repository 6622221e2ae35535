/*
 * Vibration kinds with explicit values; Attention is zero, the default.
 */
namespace Infrastructure.InputService
{
    public enum VibrationType
    {
        Attention = 0,
        Parry = 1,
        Riposte = 2
    }
}
