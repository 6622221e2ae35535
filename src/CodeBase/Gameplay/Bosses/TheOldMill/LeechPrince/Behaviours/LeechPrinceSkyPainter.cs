/*
 * Forwards sky requests, from the inspector or the Start and OnDestroy hooks, to the injected
 * arena sky, doing nothing when no sky was injected or it has been destroyed. The two flags tie a
 * slow red tint and a faster flow to this object's lifetime, undoing each when it is destroyed.
 */
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Behaviours
{
    public class LeechPrinceSkyPainter : MonoBehaviour
    {
        private LeechPrinceArenaSky _sky;
        
        public bool AttachSlowPaintToGameObjectLifetime;
        public bool AttachFlowSpeedToGameObjectLifetime;
        /// <summary>
        /// Duration in seconds given to LerpToRedFast, which ignores the call if the sky is already
        /// half red or more.
        /// </summary>
        public float PaintInRedFastTime = 0.73f;

        [Inject]
        private void Construct(LeechPrinceArenaSky sky)
        {
            _sky = sky;
        }

        private void Start()
        {
            if(AttachSlowPaintToGameObjectLifetime)
                PaintSkyInRed();
            if(AttachFlowSpeedToGameObjectLifetime)
                SpeedUpSkyFlow();
        }

        private void OnDestroy()
        {
            if(AttachSlowPaintToGameObjectLifetime)
                ReturnSkyToNormal();
            if(AttachFlowSpeedToGameObjectLifetime)
                ResetSkyFlow();
        }

        [UsedImplicitly]
        public void PaintSkyInRed()
        {
            if(_sky)
                _sky.LerpToRedSlow();
        }
        
        [UsedImplicitly]
        public void PaintSkyInRedFast()
        {
            if(_sky)
                _sky.LerpToRedFast(PaintInRedFastTime);
        }
        
        [UsedImplicitly]
        public void ReturnSkyToNormal()
        {
            if(_sky)
                _sky.LerpToNormal();
        }
        
        [UsedImplicitly]
        public void ReturnSkyToNormalFromFast()
        {
            if(_sky)
                _sky.LerpToNormalFromFast();
        }
        
        [UsedImplicitly]
        public void FlashSky()
        {
            if(_sky)
                _sky.Flash();
        }
        
        [UsedImplicitly]
        public void SpeedUpSkyFlow()
        {
            // Always targets a flow speed of 1, which the sky tweens toward over 0.3 seconds.
            if(_sky)
                _sky.SpeedUpFlow(1.0f);
        }
        
        [UsedImplicitly]
        public void ResetSkyFlow()
        {
            if(_sky)
                _sky.ResetFlow();
        }
    }
}
