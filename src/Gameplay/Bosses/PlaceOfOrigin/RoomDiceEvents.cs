/*
 * Relays two callbacks, roll finished and scene out, to whatever is assigned to its Action fields.
 * UsedImplicitly marks the methods as called without a code reference, and CleanUp clears both
 * fields.
 */
using System;
using Assets.CodeBase.View.Controllers;
using JetBrains.Annotations;

namespace Gameplay.Bosses.PlaceOfOrigin
{
    public class RoomDiceEvents : ControllerBase
    {
        public Action OnRollFinished, OnSceneOut;

        [UsedImplicitly]
        public void RollFinished() => OnRollFinished?.Invoke();

        [UsedImplicitly]
        public void SceneOut() => OnSceneOut?.Invoke();

        public override void CleanUp()
        {
            base.CleanUp();
            OnRollFinished = null;
            OnSceneOut = null;
        }
    }
}
