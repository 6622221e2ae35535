/*
 * Turns raw damage into damage taken by a target, and derives two more values: an effect scale
 * from sprite height and a stamina regeneration delay. Damage sends physical hits to
 * ReducePhysical and everything else to ReduceElemental, then floors the result at zero. Elemental
 * hits look up their resistance stat through ResistTo. All methods are static and read stats from
 * a dictionary or a StatsWrapper, so they hold no state.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Biomechanics;
using Assets.CodeBase.Model;
using CodeBase.Common.Extensions;
using Data.Stats;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Mechanics
{
    public class Calculate
    {
        public static float Damage(float dmg, Element element, Dictionary<StatsMain, StatValue> targetStats)
        {
            // Physical damage goes through armor and absorb; every other element goes through the
            // resistance path. The clamp below also covers the physical path, which does not floor
            // its own result.
            float result = element == Element.Physical 
                ? ReducePhysical(dmg, targetStats) 
                : ReduceElemental(dmg, targetStats, element);
            if (result < 0) result = 0;
            return result;
        }

        private static float ReducePhysical(float dmg, Dictionary<StatsMain, StatValue> targetStats)
        {
            // Armor is subtracted as a flat amount first, and then absorb takes a fraction of what
            // is left. For example, 50 damage against 10 armor leaves 40, and an absorb of 0.25
            // cuts that to 30.
            dmg -= targetStats[StatsMain.Armor].Effective;
            float absorb = targetStats[StatsMain.Absorb].Effective;
            dmg -= dmg * absorb;

            return dmg;
        }

        private static float ReduceElemental(float dmg, Dictionary<StatsMain, StatValue> targetStats, Element element)
        {
            // Meta damage skips every resistance and passes through unchanged.
            if (element == Element.Meta)
                return dmg;
            
            var resist = ResistTo(element);
            // The element's own resistance and the general elemental resistance add together. For
            // example, 100 fire damage with 0.2 fire resist and 0.1 elemental resist gives 100 -
            // 100 * 0.3 = 70.
            float resistance = targetStats.SafeEffective(resist) + 
                               targetStats.SafeEffective(StatsMain.ElementalResist);
            dmg -= dmg * resistance;

            return Mathf.Max(dmg, 0);
        }

        private static StatsMain ResistTo(Element element)
        {
            switch (element)
            {
                case Element.Blood: return StatsMain.ResistBlood;
                case Element.Radiance: return StatsMain.ResistRadiance;
                case Element.Fire: return StatsMain.ResistFire;
                case Element.Ice: return StatsMain.ResistIce;
                case Element.Poison: return StatsMain.ResistPoison;
                case Element.Cosmos: return StatsMain.ResistCosmos;
                // Physical, Meta or any element without a mapping here throws, so only the six
                // listed elements may reach this method.
                default: throw new ArgumentException($"No resist stat for {element} found");
            }
        }

        public static float FxScaleCoeffBySpriteHeight(float height)
        {
            // Grows linearly with height and is capped at 1.2. A height of 300 gives 1.1, and any
            // height above about 327 hits the cap.
            return Mathf.Min((1.1f * height) / 300f, 1.2f);
        }

        public static float StaminaRestoreDelay(StatsWrapper stats)
        {
            // The base delay is shortened by a fractional decrease and never goes below zero. For
            // example, a 2 delay with a 0.25 decrease gives 1.5, and a decrease of 1 or more gives
            // 0.
            return Mathf.Max(stats[StatsMain.StaminaRegenDelay].Effective *
                             (1 - stats[StatsMain.StaminaRestorationDelayDecrease].Effective), 0);
        }
    }
}
