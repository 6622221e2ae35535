/*
 * A radial blur placed at a world or screen point. ShowAt sets the blur and zoom amounts directly
 * at a world position.
 */
using UnityEngine;

namespace Assets.View.TechArt.PostProcessing
{
    public interface IRadialBlurPostEffectService
    { 
	    void PlayAtWorldPosition(Vector2 pos);
	    void PlayPositionScreen(Vector2 pos);
	    void ShowAt(float blurValue, float zoomValue, Vector2 worldPosition);
	    void SetEffectActive(bool active);
    }
}
