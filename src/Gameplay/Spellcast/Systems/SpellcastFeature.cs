/*
 * Orders the spellcast systems. Starts come first, without and then with a duration, followed by
 * the CastLeft countdown driven by the time service. After that come the successful ends, then
 * interrupt removal, and last the cleanup of conductor events, so interrupts are read before the
 * events are cleared.
 */
using Assets.CodeBase.Infrastructure.TimeService;

namespace Gameplay.Spellcast.Systems
{
  public class SpellcastFeature : Feature
  {
    public SpellcastFeature(GameContext game, ITime time)
    {
      Add(new StartNoDurationCastSystem(game));
      Add(new StartCastByDurationSystem(game));
      Add(new CastDurationSystem<GameEntity>(game, GameMatcher.CastLeft, time));
      Add(new EndCastSuccessfullyByDurationSystem(game));
      Add(new EndCastSuccessfullySystem(game));
      Add(new RemoveInterruptedCastsSystem(game));
      Add(new CleanupConductorEventsSystem(game));
    }
  }
}
