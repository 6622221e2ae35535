/*
 * Rotates which pack member may act. Every six seconds of game time it advances ActiveIndex around
 * the current pack list. It then sets each member's arbiter so that only the chosen member, plus
 * any arbiter flagged IngoreCoordinator, has ActionsAllowed. Run starts the rotation one frame
 * later, Update must be called each frame to drive it, and Stop halts it until Run is called
 * again.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using Common;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class PackCoordinator
    {
        private const int TurnIntervalSeconds = 6;
        
        private IDisposable _intervalTimer;
        private float _lastSwitchTime;
        private bool _started;

        public PackCoordinator(IPackController packController)
        {
            Pack = packController;
        }

        public int ActiveIndex { get; private set; }
        public IPackController Pack { get; }
        public AbilityArbiter ActiveArbiter { get; private set; }

        private List<IGameMonster> Minions => Pack.ActivePack;

        public void Run()
        {
            if (_started)
                return;

            // The first turn and the timer base are set one frame later; until then Update returns
            // early because _started is still false.
            Delay.OneFrame(() =>
            {
                _started = true;
                ProcessNext();
                _lastSwitchTime = Game.Time.Current;
            });
        }

        public void Update()
        {
            if (!_started)
                return;
            
            float time = Game.Time.Current;
            
            // Example: last switch at 10.0 and now 16.0 gives 6 >= 6, so the turn passes and the
            // clock resets to 16.0.
            if (time - _lastSwitchTime >= TurnIntervalSeconds)
            {
                ProcessNext();
                _lastSwitchTime = time;
            }
        }

        public void Stop() =>
            _started = false;

        /// <summary>
        /// Goes negative if Update has not yet switched after the interval ran out; for example, a
        /// switch at 10 and a current time of 17 give -1.
        /// </summary>
        public float UntilNextTurn() => 
            TurnIntervalSeconds - (Game.Time.Current - _lastSwitchTime);

        private void ProcessNext()
        {
            if (Minions.Count == 0)
                return;
            
            // The increment happens before the modulo. Starting from index 0 with three minions,
            // turns go 1, 2, 0. If the pack shrank, the modulo pulls the index back into range.
            ActiveIndex = (++ActiveIndex) % Minions.Count;
            for (int i = 0; i < Minions.Count; i++)
            {
                // Null entries and members without an arbiter are skipped; ActiveArbiter ends as
                // the last non-null arbiter visited, not necessarily the one at ActiveIndex.
                AbilityArbiter arbiter = Minions[i]?.Arbiter;
                if (arbiter != null)
                {
                    arbiter.ActionsAllowed = i == ActiveIndex || arbiter.IngoreCoordinator;
                    ActiveArbiter = arbiter;
                }
            }
        }
    }
}
