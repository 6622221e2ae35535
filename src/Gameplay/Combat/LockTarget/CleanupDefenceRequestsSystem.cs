/*
 * Destroys every StartDefenceMode and FinishDefenceMode request entity each time it executes. In
 * LockTargetFeature it runs after the systems that read these requests, so a request lasts only
 * until this point in the frame.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using System.Collections.Generic;

namespace Gameplay.Combat.LockTarget
{
    public class CleanupDefenceRequestsSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _defenceRequest;
        private readonly IGroup<GameEntity> _finishDefenceRequest;
        private readonly List<GameEntity> _requestsBuffer;

        public CleanupDefenceRequestsSystem(GameContext game)
        {
            _defenceRequest = game.GetGroup(GameMatcher.AllOf(GameMatcher.StartDefenceMode));
            
            _finishDefenceRequest = game.GetGroup(GameMatcher.AllOf(GameMatcher.FinishDefenceMode));
            _requestsBuffer = new List<GameEntity>(1);
        }

        public override void Execute()
        {
            // GetEntities first copies the group into the buffer, so destroying entities here does
            // not change the group while it is being enumerated.
            foreach (GameEntity request in _defenceRequest.GetEntities(Buffer)) 
                request.Destroy();

            foreach (GameEntity request in _finishDefenceRequest.GetEntities(_requestsBuffer))
                request.Destroy();                
        }
    }
}
