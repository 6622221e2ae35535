using System.Collections.Generic;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Gameplay.Combat.Attacks;
using Mechanics;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        /// <summary>The blows a new monster takes (its HP lowered by each) once the hero acts, the pack killed after.</summary>
        private static List<TakenDamage> BlowsTaken(System.Action act, int frames = 120)
        {
            var blows = new List<TakenDamage>();
            Location.Monster().Monster.DamageTaken += blows.Add;

            act();
            Location.RunFramesUntil(() => blows.Count > 0, frames);
            Location.Hero.StopAttacking();
            Location.Resolve<IHeroAttackService>().StopAllAttacks();
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);
            return blows;
        }

        [Fact]
        public void FastAttackLowersTheMonstersHp()
        {
            List<TakenDamage> blows = BlowsTaken(() => new FastAttackCommand().Execute(Location.Hero));

            Assert.Equal(DamageOrigin.FastStrike, Assert.Single(blows).Origin);
            Assert.True(blows[0].ActualDamage > 0);
        }

        [Fact]
        public void ChargedAttackDealsAStrongHit()
        {
            List<TakenDamage> blows = BlowsTaken(() =>
            {
                new ChargeAttackCommand().Execute(Location.Hero);
                Location.RunFrames(40);
                new ReleaseChargeAttackCommand().Execute(Location.Hero);
            });

            Assert.Equal(DamageOrigin.StrongStrike, Assert.Single(blows).Origin);
        }
    }
}
