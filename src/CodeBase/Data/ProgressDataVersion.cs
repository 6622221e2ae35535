/*
 * Names the progress data versions in order without explicit values, so Unknown is 0 and v1_0_2 is
 * 11.
 */
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Data.Items;
using Assets.CodeBase.Data.Services;
using Assets.CodeBase.Data.Skills;
using Assets.CodeBase.Data.Statuses;
using CodeBase.Data;
using CodeBase.Data.DynamicWorld;
using CodeBase.Data.Gear;
using CodeBase.Data.Knowledge;
using CodeBase.Data.Skills;
using Data.Knowledge;
using Data.Quests;
using Data.SceneTransitionData;
using Data.Stats;
using Gameplay.EffectProcessing;
using Gameplay.Knowledge;
using Gameplay.Mechanics.Items;
using Localization;
using Mechanics;
using Sirenix.Serialization;

namespace CodeBase.Data
{
    public enum ProgressDataVersion
    {
        /// <summary>
        /// Values are positional. Inserting a member anywhere but the end shifts every later number
        /// and changes what any stored number means, while adding at the end keeps existing
        /// numbers.
        /// </summary>
        Unknown,
        v0_9_7,
        v0_9_8,
        v0_9_9,
        v0_9_9e_19,
        v0_9_10,
        v0_9_11,
        v0_9_12,
        v0_9_13,
        v1_0_0,
        v1_0_1,
        v1_0_2
    }
}
