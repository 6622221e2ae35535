/*
 * Null-object appearance for a target with no view. Every setter and color call does nothing, and
 * each getter returns a fixed neutral value, so callers can use a target's appearance without
 * checking for a missing view.
 */
using Assets.CodeBase.View.Abstract;
using CodeBase.View.Controllers.NailedActorPoints;
using UnityEngine;

namespace Gameplay.EffectProcessing
{
    /// <summary>
    /// Appearance of a target that has no view: it has no transform and ignores every change.
    /// </summary>
    public class EmptyAppearance : IAppearance
    {
        public void TryLockColor(Color color) { }
        public void SetColor(Color color) { }
        public void UnlockColor() { }
        public void ResetToDefaultColor() { }
        public void SetDisabledAnimation(bool disabled) { }
        public void SetForcedAnimationSpeed(float? speed) { }

        public int TurnDirection => 1;
        public int Order => 0;
        public int RendererOrder { get; set; }

        /// <summary>
        /// Callers get null here, not a transform, and the same from NailedFxParent.
        /// </summary>
        public Transform transform => null;
        public Transform NailedFxParent() => null;
        public string SortingLayer { get; set; }
        public float Scale => 1;
        public Vector2 UnscaledSize => Vector2.zero;
        public Vector3 Bottom => Vector3.zero;

        /// <summary>
        /// All three flags are true, so damage values, effect messages and effect FX read as hidden
        /// for this target.
        /// </summary>
        public bool DamageValuesHidden => true;
        public bool EffectMessagesHidden => true;
        public bool EffectFxHidden => true;
        public FxConfigContainer FxConfig => null;
    }
}
