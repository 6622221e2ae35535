/*
 * Effect-entity helpers. They spawn ripple or chromatic-aberration fx at the effect's world
 * position, falling back to the target's nailed fx point, check which prototype applied an effect,
 * and classify effect kinds as damage-over-time.
 */
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Gameplay.EffectProcessing;
using System.Collections.Generic;
using UnityEngine;

namespace StaticData.Repositories.Effects
{
    public static class EffectExtensions
    {
        /// <summary>
        /// The five kinds treated as dots; the percentage poison counts because it uses PoisonDot.
        /// </summary>
        private static readonly List<EffectKind> DotKinds = new List<EffectKind>
        {
            EffectKind.FireDot,
            EffectKind.IceDot,
            EffectKind.RadianceDot,
            EffectKind.BloodDot,
            EffectKind.PoisonDot
        };
        
        public static void PlayRippleFx(this EffectEntity initiator)
        {
            // An explicit world position wins; otherwise the target's nailed fx parent is used.
            CreateEntity.AsRippleFx(initiator.hasWorldPosition
                ? initiator.WorldPosition
                : (Vector2)initiator.Target.Appearance.NailedFxParent().position);
        }

        /// <summary>
        /// Declared without this, so it must be called as
        /// EffectExtensions.SetChromaticAberrationFxCenter(e).
        /// </summary>
        public static void SetChromaticAberrationFxCenter(EffectEntity initiator)
        {
            CreateEntity.AsChromaticAberrationFxCenter(initiator.hasWorldPosition
                ? initiator.WorldPosition
                : (Vector2)initiator.Target.Appearance.NailedFxParent().position);
        }

        /// <summary>
        /// All three checks must pass; &amp;&amp; short-circuiting means ApplierPrototypeId is read
        /// only when the component exists.
        /// </summary>
        public static bool IsAppliedBy(this EffectEntity effect, EffectTypeId applier) => 
            effect.isAppliedEffect && 
            effect.hasApplierPrototypeId &&
            effect.ApplierPrototypeId == applier;
        
        public static bool IsDot(this EffectEntity effect) => 
            IsDot(effect.Kind);
        
        public static bool IsDot(this EffectKind kind) => 
            DotKinds.Contains(kind);
    }
}
