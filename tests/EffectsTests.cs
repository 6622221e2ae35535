/*
 * Checks status and instant effects on the shared Location: effects come from EffectDescription or
 * CreateEffectEntity with the hero as source, frames are advanced, and HP, stats, state flags,
 * damage events and gold are read afterward. Status is the common helper; it overrides a
 * description's duration, period and value before applying, so each test sets its own timing.
 * Tests that spawn monsters end with KillPack, and those that change the hero's HP, stats,
 * statuses or gold put them back or let them expire, because every test runs in the same world.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.View.UI.StatusEffects;
using Gameplay.Combat.Attacks;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using StaticData.Repositories.Effects.EffectBuilding;
using Xunit;

namespace Game.Tests
{
    public class EffectsTests
    {
        /// <summary>A status of the given type, duration, period and value that the hero applies.</summary>
        private static EffectEntity Status(EffectTypeId type, IAffectable target, float duration, float period = 0, float value = 0)
        {
            // Each call takes the description for type and overwrites its effect's Duration,
            // Period and Value; with the defaults of 0, state effects such as Stun depend only on
            // duration.
            EffectDescription description = EffectDescription.FromId(type);
            description.Effect.Duration = duration;
            description.Effect.Period = period;
            description.Effect.Value = value;
            // The returned entity lets tests inspect isEnabled, isAppliedEffect or
            // StatusApplyFailedReason afterward.
            return description.ApplyStatus(Location.Player, target);
        }

        private static void KillPack()
        {
            // Five frames let the kill be processed; OverlappingStuns relies on this to see a dead
            // monster's poison disabled.
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);
        }

        [Fact]
        public void APotionHeals()
        {
            Location.RunFrames(1);
            Location.Player.RestoreFullHp();
            Location.Player.ModifyCurrentHp(-50);

            ((Potion)Repo.Items.Get(ItemPrototypeId.HealingPotionSmall)).PerformAction();
            Location.RunFrames(3);

            // Only a rise is checked, not the potion's exact amount.
            Assert.True(Location.Player.CurrentHp > Location.Player.MaxHp.Effective - 50);
            Location.Player.RestoreFullHp();
        }

        [Theory]
        [InlineData(EffectTypeId.Poison)]
        [InlineData(EffectTypeId.Burn)] // scaled by the hero's spell power of 1
        public void ADamageOverTimeTicksEachPeriodAndExpires(EffectTypeId type)
        {
            Monster monster = Location.Monster().Monster;
            var ticks = new List<TakenDamage>();
            monster.DamageTaken += ticks.Add;

            // Duration 1 and period 0.25 allow four ticks at most; the 3 to 4 range lets the final
            // tick fall either side of expiry, and each tick must deal exactly the value 2.
            EffectEntity dot = Status(type, monster, duration: 1f, period: 0.25f, value: 2);
            Location.RunFrames(120);

            Assert.InRange(ticks.Count, 3, 4);
            Assert.All(ticks, t => Assert.Equal(2, t.ActualDamage));
            Assert.False(dot.isEnabled);
            KillPack();
        }

        [Fact]
        public void StunAndTheOtherStatesApplyAndAreUndone()
        {
            Monster monster = Location.Monster().Monster;
            // Deals an 8-damage physical fast strike and returns the HP it cost, so the same probe
            // measures invulnerability before and after expiry.
            float HpLostToAHit()
            {
                float hp = monster.CurrentHp;
                CreateEffectEntity.AsDamageEffect(8, monster.Appearance.transform.position, Element.Physical, DamageOrigin.FastStrike, Location.Player, monster);
                Location.RunFrames(3);
                return hp - monster.CurrentHp;
            }

            Status(EffectTypeId.Stun, monster, duration: 0.5f);
            Status(EffectTypeId.Silence, monster, duration: 0.5f);
            Status(EffectTypeId.Invulnerable, monster, duration: 0.5f);
            Location.RunFrames(4); // one initiator is processed a frame
            // States are captured right after application, before the 60 frames that take them
            // past their 0.5 duration.
            bool[] applied = { monster.State.IsStunned, monster.State.IsSilenced, monster.State.IsInvulnerable };
            float lostWhileInvulnerable = HpLostToAHit();
            Location.RunFrames(60);

            Assert.Equal(new[] { true, true, true }, applied);
            Assert.Equal(new[] { false, false, false }, new[] { monster.State.IsStunned, monster.State.IsSilenced, monster.State.IsInvulnerable });
            Assert.Equal(0, lostWhileInvulnerable);
            Assert.True(HpLostToAHit() > 0);
            KillPack();
        }

        [Fact]
        public void StatBuffsAndDebuffsChangeStatsAndAreRemoved()
        {
            Location.RunFrames(1);
            var stats = Location.Player.MainStats;
            float strength = stats[StatsMain.Strength].Effective, agility = stats[StatsMain.Agility].Effective;

            // A +5 Strength buff and a −3 Agility debuff; the deltas must equal those values
            // exactly while active, and both stats must return to their starting Effective values
            // once the 0.5 duration passes.
            Status(EffectTypeId.ChangeStrength, Location.Player, duration: 0.5f, value: 5);
            Status(EffectTypeId.ChangeAgility, Location.Player, duration: 0.5f, value: -3);
            Location.RunFrames(2);
            float[] changed = { stats[StatsMain.Strength].Effective - strength, stats[StatsMain.Agility].Effective - agility };
            Location.RunFrames(60);

            Assert.Equal(new[] { 5f, -3f }, changed);
            Assert.Equal(new[] { strength, agility }, new[] { stats[StatsMain.Strength].Effective, stats[StatsMain.Agility].Effective });
        }

        [Fact]
        public void AnAreaEffectHitsEveryTargetInRange()
        {
            Monster near = Location.Monster().Monster, alsoNear = Location.Monster().Monster;
            MinionController far = Location.Monster();
            // Two monsters share the spawn point at the blast and the third is moved 20 units
            // away, outside its reach.
            far.transform.position += new UnityEngine.Vector3(20, 0);
            var hit = new List<Monster>();
            near.DamageTaken += _ => hit.Add(near);
            alsoNear.DamageTaken += _ => hit.Add(alsoNear);
            far.Monster.DamageTaken += _ => hit.Add(far.Monster);

            EffectDescription.FromId(EffectTypeId.ExplosionNotAffectingSelf).AsEffect(Location.Player, (UnityEngine.Vector2)near.Appearance.transform.position);
            Location.RunFrames(3);

            // Assert.Equal compares order too, so near must be hit before alsoNear, and far not at
            // all.
            Assert.Equal(new[] { near, alsoNear }, hit);
            KillPack();
        }

        [Fact]
        public void FireExplosionsOfASpellScaleTheirDamageOnceBySpellPower()
        {
            MinionController monster = Location.Monster(maxHp: 1000);
            var blows = new List<TakenDamage>();
            monster.Monster.DamageTaken += blows.Add;
            Data.Stats.StatValue spellPower = Location.Player.MainStats[StatsMain.SpellPower];
            float power = spellPower.Base;
            // Raising spell power by one makes a double scaling visible; effective is read before
            // the base is restored.
            spellPower.Base += 1;

            EffectDescription.FromId(EffectTypeId.FireExplosion2).AsEffect(Location.Player, (UnityEngine.Vector2)monster.transform.position);
            Location.RunFrames(90); // its three explosions, 0.5 s apart
            float effective = spellPower.Effective;
            spellPower.Base = power;

            Assert.Equal(3, blows.Count);
            // With an effective power of 2, each of the three blows must be 80, where scaling
            // twice would give 160; the 3 is the decimal precision.
            Assert.All(blows, b => Assert.Equal(40 * effective, b.ActualDamage, 3)); // its 40, scaled once
            KillPack();
        }

        [Fact]
        public void HpAndStaminaRegenerateAndRageDecays()
        {
            Location.RunFrames(1);
            Player player = Location.Player;
            player.RestoreFullHp();
            player.ModifyCurrentHp(-10);
            // HP and stamina start 10 below their tops so regeneration can be seen.
            player.ReduceStamina(10);
            float hp = player.CurrentHp, stamina = player.Stamina;
            MinionController monster = Location.Monster();
            // Rage 10 of 100 with a 0.25 period decays over the 90 frames; the 3 to 5 range allows
            // for tick timing.
            monster.MinionEntity.ReplaceRage(10).ReplaceMaxRage(100).ReplacePeriod(0.25f);
            EffectEntity frost = Status(EffectTypeId.Frost, player, duration: 10, period: 10, value: 1); // the hero's stamina ticks slowed, not stopped

            Location.RunFrames(90);
            // Frost is marked unapplied rather than left to run its 10-second duration into later
            // tests.
            frost.isUnapplied = true;

            Assert.True(player.CurrentHp > hp);
            Assert.True(player.Stamina > stamina);
            Assert.InRange(monster.Monster.Rage, 3, 5);
            player.RestoreFullHp();
            KillPack();
        }

        [Fact]
        public void PoisonLowersHealsUntilItExpires()
        {
            Location.RunFrames(1);
            Player player = Location.Player;
            player.RestoreFullHp();
            player.ModifyCurrentHp(-100);
            float Healed()
            {
                float before = player.CurrentHp;
                // A Heal of value 10 from the hero to itself; Healed measures the rise two frames
                // later.
                CreateEffectEntity.AsEffect(new EffectParams { EffectTypeId = EffectTypeId.Heal, Value = 10 }, player, player);
                Location.RunFrames(2);
                return player.CurrentHp - before;
            }

            Status(EffectTypeId.Poison, player, duration: 0.5f, period: 10, value: 1);
            float poisoned = Healed();
            // Sixty frames take the 0.5 poison past its end, so the second heal must be the full
            // 10.
            Location.RunFrames(60);

            Assert.Equal(8, poisoned, 0); // a poison of value 1 takes a fifth (a regeneration tick may add a quarter)
            Assert.Equal(10, Healed(), 0);
            player.RestoreFullHp();
        }

        [Fact]
        public void TheWindWallsFreezeBuildupGoesIntoTheFreezeBuildupStatus()
        {
            Location.RunFrames(1);
            Player player = Location.Player;
            // The hero's buildup icon's colours, as its inspector holds them: at least the one for elements without their own.
            StatusEffectDisplay icon = Location.Resolve<HudContainer>().BuildupEffectsController.BuildupDisplayPrefab;
            List<ColorByElement> colors = icon.ColorsByElement;
            // The original list is kept and restored after the buildup statuses are removed.
            icon.ColorsByElement = new List<ColorByElement> { new ColorByElement { Element = Element.Unknown } };

            // The gainer is applied from the hero to itself; the test expects it to feed
            // FreezeBuildupStatus rather than stay as a status.
            EffectDescription.FromId(EffectTypeId.WindWallFreezeBuildupGainer).AsEffect(player, player);
            Location.RunFrames(2);
            // The ?. gives null when no buildup status exists, which then fails the equality with
            // 2.
            float? buildup = player.Status(EffectTypeId.FreezeBuildupStatus)?.Buildup;
            bool gainerIsAStatus = player.HasStatus(EffectTypeId.FreezeBuildupGainer);
            // ToList snapshots the matching statuses before they are marked unapplied; two frames
            // then let them be removed.
            foreach (EffectEntity status in player.AllStatuses().Where(s => s.Prototype is EffectTypeId.FreezeBuildupStatus or EffectTypeId.FreezeBuildupGainer).ToList())
                status.isUnapplied = true;
            Location.RunFrames(2);
            icon.ColorsByElement = colors;

            Assert.Equal(2, buildup); // the imprint's value
            Assert.False(gainerIsAStatus);
            Assert.False(player.HasStatus(EffectTypeId.FreezeBuildupStatus));
        }

        [Fact]
        public void GivingGoldPaysItsWholeValue()
        {
            Location.RunFrames(1);
            var inventory = Location.Resolve<View.Controllers.Items.Inventory>();
            int before = inventory.Gold;

            // No Value is set, so the effect's default amount is paid; 90 frames cover its ten
            // parts.
            CreateEffectEntity.AsEffect(new EffectParams { EffectTypeId = EffectTypeId.GiveGold }, Location.Player, Location.Player);
            Location.RunFrames(90); // ten parts, 0.1 s apart
            int given = inventory.Gold - before;
            // Gold is reset before asserting so a failure leaves the inventory as found.
            inventory.Gold = before;

            Assert.Equal(1, given); // the effect's default value
        }

        [Fact]
        public void OverlappingStunsEndWithTheLastAndDeadTargetsLoseTheirStatuses()
        {
            Monster monster = Location.Monster().Monster;
            // Two overlapping stuns of 0.2 and 0.6; after 24 frames the shorter is expected to
            // have ended while the longer still holds, and after 48 the monster is free.
            Status(EffectTypeId.Stun, monster, duration: 0.2f);
            Status(EffectTypeId.Stun, monster, duration: 0.6f);
            // A 10-second poison that only the monster's death can end within this test.
            EffectEntity poison = Status(EffectTypeId.Poison, monster, duration: 10, period: 1, value: 1);

            Location.RunFrames(24);
            bool stunnedAfterTheFirst = monster.State.IsStunned;
            Location.RunFrames(24);

            Assert.True(stunnedAfterTheFirst);
            Assert.False(monster.State.IsStunned);
            // KillPack runs before the last check, which expects the dead monster's poison
            // disabled.
            KillPack();
            Assert.False(poison.isEnabled);
        }

        [Fact]
        public void ImmunityBlocksNegativeStatusesOnly()
        {
            Monster monster = Location.Monster().Monster;
            monster.State.ImmunityToEffects.Add(EffectTypeId.Stun);
            monster.State.ImmunityToEffects.Add(EffectTypeId.ChangeStrength);

            Assert.Equal(StatusFailedReason.Immunity, Status(EffectTypeId.Stun, monster, duration: 1).StatusApplyFailedReason);
            Assert.Equal(StatusFailedReason.Immunity, Status(EffectTypeId.ChangeStrength, monster, duration: 1, value: -5).StatusApplyFailedReason);
            // A positive ChangeStrength still applies although its type is listed, while the
            // negative one is refused, so immunity stops negative statuses only.
            Assert.True(Status(EffectTypeId.ChangeStrength, monster, duration: 1, value: 5).isAppliedEffect);
            KillPack();
        }
    }
}
