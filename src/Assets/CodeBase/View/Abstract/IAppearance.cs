/*
 * Describes an actor's visible side: color tinting with lock and unlock, disabled or forced
 * animation speed, sorting order and layer, size and anchor points, and flags that hide damage
 * values, effect messages and effect visuals.
 */
using CodeBase.View.Controllers.NailedActorPoints;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.CodeBase.View.Abstract
{
    public interface IAppearance {
        void TryLockColor(Color color);
        void SetColor(Color color);
        void UnlockColor();
        void ResetToDefaultColor();

        void SetDisabledAnimation(bool disabled);
        void SetForcedAnimationSpeed(float? speed);

        int TurnDirection { get; }

        int Order { get; }
        int RendererOrder { get; set; }

        /// <summary>
        /// The lower-case name matches Unity's Component.transform, so a MonoBehaviour implements
        /// this member without extra code.
        /// </summary>
        Transform transform { get; }
        Transform NailedFxParent();
        string SortingLayer { get; set; }
        float Scale { get; }
        Vector2 UnscaledSize { get; }
        Vector3 Bottom { get; }

        bool DamageValuesHidden { get; }
        bool EffectMessagesHidden { get; }
        bool EffectFxHidden { get; }
        FxConfigContainer FxConfig { get; }
    }
}
