/*
 * Plays a timing hint that can be cancelled, queried for cancellation, and reset.
 */
namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
    public interface ITimingHintService
    {
        void PlayTimingHint();
        void Cancel();
        bool IsCancelled { get; }
        void Reset();
    }
}
