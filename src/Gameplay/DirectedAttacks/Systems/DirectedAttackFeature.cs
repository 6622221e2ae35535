/*
 * Registers the directed attack systems in the order they must run within a frame: arrays are
 * expanded and randomized, shuffles planned, setups positioned and spawned, shuffles started and
 * played, markers shown, ready attacks started, and spent entities cleaned up. Each system
 * consumes what the systems before it added.
 */
using CodeBase.View.Controllers.Hero;
using CodeBase.Infrastructure.Systems;
using Infrastructure;
using Infrastructure.Injection;

namespace Gameplay.DirectedAttacks.Systems
{
    public sealed class DirectedAttackFeature : Feature
    {
        public DirectedAttackFeature(GameContext game, LazyResolve<HeroController> hero)
        {
            Add(new DirectedAttackArraySystem(game));
            Add(new RandomizeDirectedAttackArraySystem(game));
            
            Add(new SetupShuffleSystem(game));
            Add(new DefineStartingPositionDirectedAttackSystem(game));
            Add(new InitializeDirectedAttackSystem(game));
            Add(new MarkShuffledStackReadySystem(game));
            Add(new ShuffleDirectedAttackSystem(game));
            
            Add(new ShowDirectedAttackMarkerSystem(game));
            // The lazily injected hero is resolved once, when the feature is built.
            Add(new StartReadyDirectedAttackSystem(game, hero.Value));

            Add(new CleanupDirectedAttackArrays(game));
        }
    }
}
