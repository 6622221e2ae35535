/*
 * Forwards start and stop calls to the left and right FirstHeroChanneling. Each method is marked
 * UsedImplicitly, so it may be called without a direct code reference. Because each channel
 * ignores redundant calls, stopping a channel that is already stopped does nothing.
 */
using Assets.CodeBase.View.Controllers;
using JetBrains.Annotations;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class ItemChannelVisuals : ControllerBase
    {
        public FirstHeroChanneling Left;
        public FirstHeroChanneling Right;

        [UsedImplicitly]
        public void StartBothItemChannels()
        {
            Left.StartChannel();
            Right.StartChannel();
        }

        [UsedImplicitly]
        public void StopBothItemChannels()
        {
            Left.StopChannel();
            Right.StopChannel();
        }

        [UsedImplicitly]
        public void StopLeftItemChannel()
        {
            Left.StopChannel();
        }

        [UsedImplicitly]
        public void StopRightItemChannel()
        {
            Right.StopChannel();
        }
    }
}
