/*
 * Plays a screen distortion at a world or screen position and switches the effect on or off.
 */
using UnityEngine;

namespace Assets.View.TechArt.PostProcessing
{
    public interface IScreenDistortionPostEffectServicePostEffectService
    {
        void PlayAtPositionWorld(Vector2 pos);
        void PlayPositionScreen(Vector2 pos);
        void SetEffectActive(bool active);
    }
}
