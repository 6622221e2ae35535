/*
 * Adds ripple points given in world or screen coordinates.
 */
using UnityEngine;

namespace Assets.View.TechArt.PostProcessing
{
    public interface IRipplePostEffectService
    {
	    void AddWorldPosition(Vector2 worldPosition);
	    void AddScreenPosition(Vector2 pos);
    }
}
