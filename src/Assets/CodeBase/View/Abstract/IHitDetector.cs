/*
 * Exposes a 2D hitbox collider and the transform used as the parent for nailed effects.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Abstract
{
    public interface IHitDetector
    {
		Collider2D Hitbox { get; }
        Transform NailedFxParent();
    }
}
