/*
 * Turns StatsData into a float value and accepts ascension level changes through AscensionLevelUp.
 */
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Data.Items;
using Data.Ids;
using Data.Stats;
using Gameplay.EffectProcessing.Items.ItemAscension;
using Gameplay.Gear.Containers;
using Gameplay.Mechanics.Items.Durability;
using RSG;
using UnityEngine;

namespace CodeBase.Gameplay.Mechanics.Items
{
    public interface IStatsScaling
    {
        float Calculate(StatsData statsData);
        void AscensionLevelUp(int level);
    }
}
