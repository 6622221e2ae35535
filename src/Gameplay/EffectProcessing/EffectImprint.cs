/*
 * Mutable record holding everything resolved about one effect: its identity and category, timing
 * and strength numbers, buildup and reversal follow-ups, and area and targeting flags. It also
 * holds visual and sound asset paths and the two delegates that decide whether the effect may
 * apply and what it does. It has no behaviour of its own; other code fills and reads its public
 * fields.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.EffectProcessing;
using CodeBase.StaticData.Repositories.Effects;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.StatusEffects;
using Mechanics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.EffectProcessing
{
    public class EffectImprint
    {
        public EffectTypeId TypeId;
        public EffectKind Kind;
        public EffectTargeting Targeting;
        public EffectCategory Category;

        public float Duration;
        public float Period;
        public float EffectValue;
        public float SecondaryValue;
        public float ValueAmplification;
        public float Absorption;

        public float Buildup;
        public float BuildupTick;
        public List<EffectParams> FullBuildupEffects;

        public float Aoe;
        public bool Uncleansable;
        public bool AffectingWithoutTarget;

        public List<EffectParams> ReversalEffects;
        public bool ReversalStatusStays;

        public EffectDescription AppliedStatus;
        public OnAttackEffectDescription OnAttackEffect;

        /// <summary>
        /// Defaults to -1 rather than the float default of 0, so an unset value differs from a real
        /// zero buildup.
        /// </summary>
        public float InitialBuildup = -1f;

        /// <summary>
        /// Unity also loads serialized data stored under the name DamageElement into this field.
        /// </summary>
        [FormerlySerializedAs("DamageElement")]
        public Element Element;
        
        public string FxPrefabPath;
        public string AffectionFxPrefabPath;
        public string SoundFxPath;
        /// <summary>
        /// Nullable, so having no tint can be told apart from any real colour.
        /// </summary>
        public Color? FxColorize;
        public bool HeroWeaponFx;
        public bool FxIgnoresNailedPoint;

        public string IconPath;

        public PrerequisitesSatisfiedFunc PrerequisitesSatisfied;
        public AffectFunc Affect;

        public bool RemainsReadyAfterProcessed;

        public EffectImprint(EffectKind kind)
        {
            Kind = kind;
        }

        public EffectImprint()
        {
        }
    }
}
