/*
 * Drives combat end to end on one shared Location: each test spawns monsters, issues the hero's
 * commands or fires animation-event callbacks by hand where a clip would, advances frames, then
 * reads damage events, HP, stamina, cooldowns and entity flags. BlowsTaken covers blows the hero
 * deals, HeroBlowsFromAMonster blows the hero receives, and KnifeTouches a thrown projectile; each
 * subscribes to DamageTaken or snapshots values before acting. The world persists between tests,
 * so helpers and tests stop attacks, lower the shield, kill the active pack and restore HP,
 * stamina and gear before asserting, and RunToWholeSeconds keeps once-a-second timers in step for
 * later tests.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using Infrastructure.InputService;
using Gameplay.BehaviourModules.Common;
using Gameplay.Combat.Attacks;
using Gameplay.Projectiles.Views;
using Mechanics;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        /// <summary>The blows a new monster takes (its HP lowered by each) once the hero acts, the pack killed after.</summary>
        private static List<TakenDamage> BlowsTaken(System.Action<MinionController> act, int frames = 120)
        {
            var blows = new List<TakenDamage>();
            MinionController monster = Location.Monster();
            // Subscribing before act runs means a blow that lands during the command's own frame
            // is still recorded.
            monster.Monster.DamageTaken += blows.Add;

            // act gets the new monster so the riposte test can stagger it first; tests that only
            // attack ignore the argument.
            act(monster);
            // Frames run until the first blow arrives or the frame budget, 120 by default, is used
            // up, so a missed attack returns an empty list and the caller's Assert.Single reports
            // it.
            Location.RunFramesUntil(() => blows.Count > 0, frames);
            // Stopping the hero's swing, every attack the service tracks, and the pack keeps a
            // charged or queued attack from landing on the monster spawned by the next test.
            Location.Hero.StopAttacking();
            Location.Resolve<IHeroAttackService>().StopAllAttacks();
            Location.Resolve<EnemyPackController>().KillActivePack();
            // Five frames let the kill and the stops take effect before the list is handed back.
            Location.RunFrames(5);
            return blows;
        }

        [Fact]
        public void FastAttackLowersTheMonstersHp()
        {
            Assert.False(Location.Resolve<GearController>().WeaponIsEquipped); // bare fists strike for no stamina
            // Stamina is drained to zero so a landed blow proves bare-fist strikes cost none; it
            // is refilled right after so later tests start full.
            Location.Player.ModifyStamina(-Location.Player.Stamina);
            List<TakenDamage> blows = BlowsTaken(_ => new FastAttackCommand().Execute(Location.Hero));
            Location.Player.ModifyStamina(Location.Player.MaxStamina.Effective);

            // Assert.Single both checks that exactly one blow landed and returns it, so a double
            // hit from one command fails here.
            Assert.Equal(DamageOrigin.FastStrike, Assert.Single(blows).Origin);
            Assert.True(blows[0].ActualDamage > 0);
        }

        [Fact]
        public void ChargedAttackDealsAStrongHit()
        {
            List<TakenDamage> blows = BlowsTaken(_ => ChargeAndRelease());

            Assert.Equal(DamageOrigin.StrongStrike, Assert.Single(blows).Origin);
        }

        private static void ChargeAndRelease()
        {
            // The charge is held for 40 frames before release; ChargedAttackDealsAStrongHit
            // expects that hold to yield one StrongStrike, and the riposte test reuses the same
            // sequence.
            new ChargeAttackCommand().Execute(Location.Hero);
            Location.RunFrames(40);
            new ReleaseChargeAttackCommand().Execute(Location.Hero);
        }

        [Fact]
        public void ChargedAttackOnAStaggeredMonsterRipostes()
        {
            List<TakenDamage> blows = BlowsTaken(monster =>
            {
                // Staggering the monster and putting its conductor in the Parried state, hashed
                // from the full layer path as the animator reports it, is what turns the charged
                // release into a riposte instead of a strong strike.
                monster.Stagger();
                monster.Conductor.SetState(UnityEngine.Animator.StringToHash("Base Layer.Parried")); // as its animator enters the state
                ChargeAndRelease();
                // Thirty more frames let the riposte play up to where its clip's damage event
                // would fire.
                Location.RunFrames(30);
                monster.Conductor.OnRiposteFxFrame(); // its riposted clip's damage frame, then the clip ends
                monster.Conductor.ReportStateExit(UnityEngine.Animator.StringToHash("Base Layer.Riposted"));
            });

            // Exactly one blow with the Riposte origin is expected, so the charged release must
            // not also register a StrongStrike.
            Assert.Equal(DamageOrigin.Riposte, Assert.Single(blows).Origin);
        }

        /// <summary>The blows the hero takes once a new monster's attack plays its clip's events (as the engine would), the hero defending first.</summary>
        private static (List<TakenDamage> Blows, float HpLost, float AttackerStamina, float StaminaLost) HeroBlowsFromAMonster(System.Action defend = null)
        {
            var blows = new List<TakenDamage>();
            MinionController monster = Location.Monster();
            Assets.CodeBase.Gameplay.Mechanics.Monsters.Monster attacker = monster.Monster;
            // Equal min and max damage make each blow exactly 10, which the tests read back as 10
            // HP lost or 5 through a held shield; stamina 100 lets the parry test read the
            // attacker's drop to 90.
            attacker.MinDamage.Base = attacker.MaxDamage.Base = 10;
            attacker.MaxStamina.Base = attacker.Stamina = 100;
            monster.OverridenOrder = 1; // in front, as its pack sorts it
            // Its prefab's parts for an attack: the behaviour and the hit impact (hurting, where the cursor aims) with its collider and fx.
            var impact = new UnityEngine.GameObject("HitImpact") { layer = UnityEngine.LayerMask.NameToLayer("HurtBox") };
            impact.transform.SetParent(monster.transform, false);
            impact.transform.position = Location.Resolve<CameraController>().Camera.GameCamera.ScreenToWorldPoint(Location.Resolve<InputService>().MousePosition);
            HitImpact hitImpact = Location.Container.InstantiateComponent<HitImpact>(impact);
            hitImpact.Collider = impact.AddComponent<UnityEngine.CircleCollider2D>();
            hitImpact.FxPref = new UnityEngine.GameObject("HitFx");
            // Both components come from the container, so their injected members are filled as
            // they would be on a spawned monster.
            AttackBehaviour attack = Location.Container.InstantiateComponent<AttackBehaviour>(monster.gameObject);
            // One frame lets the new components run their Unity start-up before the attack is
            // started.
            Location.RunFrames(1);
            // HP and stamina are reset to full before subscribing, so hpLost below is simply MaxHp
            // minus CurrentHp.
            Location.Player.RestoreFullHp();
            Location.Player.ModifyStamina(Location.Player.MaxStamina.Effective);
            Location.Player.DamageTaken += blows.Add;
            defend?.Invoke();
            // Stamina is read after defend runs, so any cost of defending is excluded and
            // staminaLost covers only what the blow costs.
            float stamina = Location.Player.Stamina;
            // StartAttack alone deals no damage here; the two conductor calls fire the clip's
            // active-frame and parry-frame events by hand, in that order.
            attack.StartAttack(1);
            monster.Conductor.OnAttackActiveFrameStartCallback();
            monster.Conductor.OnParryFrames();
            // Up to 30 frames for the blow to land; parried or god-mode attacks use the full 30
            // and leave the list empty.
            Location.RunFramesUntil(() => blows.Count > 0, 30);
            // Unsubscribing here keeps the cleanup below, and later tests, from adding to this
            // list.
            Location.Player.DamageTaken -= blows.Add;
            // Worked example: one unblocked 10 blow leaves CurrentHp at MaxHp − 10, so hpLost is
            // 10; staminaLost is the snapshot minus the current value.
            float hpLost = Location.Player.MaxHp.Effective - Location.Player.CurrentHp, staminaLost = stamina - Location.Player.Stamina;
            // Teardown lowers any raised shield, kills the pack and heals again before the caller
            // asserts.
            new HideShieldCommand().Execute(Location.Hero);
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);
            Location.Player.RestoreFullHp();
            return (blows, hpLost, attacker.Stamina, staminaLost);
        }

        [Fact]
        public void AMonstersBlowLowersTheHerosHp()
        {
            var (blows, hpLost, _, _) = HeroBlowsFromAMonster();

            Assert.Equal(10, Assert.Single(blows).ActualDamage);
            Assert.Equal(10, hpLost);
        }

        [Fact]
        public void TheConsolesGodModeTakesNoBlow()
        {
            // The console is created bare and injected from the container so its dependencies are
            // filled before godToggle is used.
            var console = new UnityEngine.GameObject("Console").AddComponent<Assets.CodeBase.Gameplay.Managers.InGameConsoleManager>();
            Location.Container.Inject(console);

            // godToggle is passed as the defend action, turning god mode on just before the
            // attack; the second call turns it off again before the console is destroyed.
            var (blows, hpLost, _, _) = HeroBlowsFromAMonster(console.godToggle);
            console.godToggle();
            UnityEngine.Object.Destroy(console.gameObject);

            Assert.Empty(blows);
            Assert.Equal(0, hpLost);
        }

        [Fact]
        public void ShieldInTheParryWindowParriesTheBlow()
        {
            // The shield goes up right before the attack, inside its parry window, so the blow is
            // parried: no damage reaches the hero and the attacker's stamina falls from 100 to 90.
            var (blows, _, attackerStamina, _) = HeroBlowsFromAMonster(() => new BringShieldCommand().Execute(Location.Hero));

            Assert.Empty(blows);
            Assert.Equal(90, attackerStamina);
        }

        [Fact]
        public void HeldShieldBlocksHalfTheBlowForStamina()
        {
            var (blows, _, _, staminaLost) = HeroBlowsFromAMonster(() =>
            {
                new BringShieldCommand().Execute(Location.Hero);
                Location.RunFrames(20); // past the parry window
            });

            // The 10 blow is halved to 5 by the block; the stamina check uses >= and passes the
            // actual value as the failure message.
            Assert.Equal(5, Assert.Single(blows).ActualDamage);
            Assert.True(staminaLost >= 5, staminaLost.ToString());
        }

        [Fact]
        public void DodgeMakesTheHeroInvulnerableForItsTime()
        {
            GearController gear = Location.Resolve<GearController>();
            // A cape whose DodgeSkillId is Disappear supplies the dodge that DodgeCommand casts
            // below.
            gear.TryEquip(new Cape { DodgeSkillId = SkillTypeId.Disappear });
            gear.DodgeSpell.FxPrefab = new UnityEngine.GameObject("DodgeFx"); // its prefab's placeholder
            Location.Player.ModifyStamina(Location.Player.MaxStamina.Effective);

            new DodgeCommand().Execute(Location.Hero);
            Location.RunFrames(12); // past its wind-up (0.1 s)
            // Invulnerability is sampled once inside the dodge and once after it ends, so the test
            // proves it is both granted and taken away.
            bool invulnerable = Location.Player.State.IsInvulnerable;
            Location.RunFrames(24); // past its time (0.35 s)
            // The progress data comes from ControllerBase's non-public GameData property by
            // reflection; removing the cape slot undoes the equip so later tests have no dodge.
            var gearData = ((Assets.CodeBase.Data.ProgressData)typeof(Assets.CodeBase.View.Controllers.ControllerBase).GetProperty("GameData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gear)).GearData;
            gear.RemoveItem(gearData.SlotsByType[Assets.CodeBase.Data.Gear.GearSlotTypeId.Cape]);

            Assert.True(invulnerable);
            Assert.False(Location.Player.State.IsInvulnerable);
        }

        [Fact]
        public void ATakenOffCapeTakesItsDodgeWithIt()
        {
            GearController gear = Location.Resolve<GearController>();
            gear.TryEquip(new Cape { DodgeSkillId = SkillTypeId.Disappear });
            gear.DodgeSpell.FxPrefab = new UnityEngine.GameObject("DodgeFx"); // its prefab's placeholder
            // The cape is removed before dodging, so any invulnerability seen would have to come
            // from a dodge left behind after the unequip.
            gear.RemoveItem(Location.Player.GameData.GearData.SlotsByType[Assets.CodeBase.Data.Gear.GearSlotTypeId.Cape]);
            Location.Player.ModifyStamina(Location.Player.MaxStamina.Effective);
            Location.RunFrames(60); // past an earlier dodge's cooldown

            new DodgeCommand().Execute(Location.Hero);
            Location.RunFrames(12); // past its wind-up (0.1 s)
            bool invulnerable = Location.Player.State.IsInvulnerable;
            Location.RunFrames(24); // past the time a dodge lasts (0.35 s)

            // No invulnerability shows the dodge left together with the cape.
            Assert.False(invulnerable);
        }

        /// <summary>An input action pressed for one frame, as its device would.</summary>
        private static void Press(System.Func<InputActionsSet, InControl.PlayerAction> action)
        {
            // The input set is a private field of InputService, read by reflection.
            var actions = (InputActionsSet)typeof(InputService).GetField("_inputActionsSet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Location.Resolve<InputService>());
            // WasPressed is held true for exactly one frame and then cleared, so the game sees one
            // press, not a held button.
            action(actions).WasPressed = true;
            Location.RunFrames(1);
            action(actions).WasPressed = false;
        }

        [Fact]
        public void TargetLockSwitchesAndDefendsFromTheLockedMonster()
        {
            MinionController first = Location.Monster(), second = Location.Monster();
            // The second monster sits three units to the right so SwitchTargetRight has a
            // neighbour to move to.
            second.transform.position += UnityEngine.Vector3.right * 3;
            first.EnteredBattle(); // as their pack enters the battle
            second.EnteredBattle();
            Location.RunFrames(1);

            Press(x => x.LockTarget);
            bool firstLocked = first.MinionEntity.isLockedOnTarget;
            // Switching right moves the lock to the second monster, and raising the shield through
            // its input marks that locked monster as the one being defended from.
            Press(x => x.SwitchTargetRight);
            Press(x => x.Shield);
            bool defending = second.MinionEntity.isDefendingFromTarget;
            // A second LockTarget press releases the lock before teardown, as the switch test
            // below also relies on.
            Press(x => x.LockTarget);
            new HideShieldCommand().Execute(Location.Hero);
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);

            Assert.True(firstLocked);
            Assert.True(defending);
        }

        [Fact]
        public void ASwitchPressedWithNothingLockedDoesNotMoveTheNextLock()
        {
            // Three monsters three units apart, with the middle one as the lock's expected pick.
            MinionController left = Location.Monster(), middle = Location.Monster(), right = Location.Monster();
            left.transform.position += UnityEngine.Vector3.left * 3;
            right.transform.position += UnityEngine.Vector3.right * 3;
            left.EnteredBattle(); // as their pack enters the battle
            middle.EnteredBattle();
            right.EnteredBattle();
            Location.RunFrames(1);

            // A switch pressed with nothing locked must not carry over: the next lock still lands
            // on the middle monster, first after a left switch and then after a right one.
            Press(x => x.SwitchTargetLeft);
            Press(x => x.LockTarget);
            bool middleLockedAfterLeft = middle.MinionEntity.isLockedOnTarget;
            // The lock is released before the next switch so that switch again happens with
            // nothing locked.
            Press(x => x.LockTarget);
            Press(x => x.SwitchTargetRight);
            Press(x => x.LockTarget);
            bool middleLockedAfterRight = middle.MinionEntity.isLockedOnTarget;
            Press(x => x.LockTarget);
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);

            Assert.True(middleLockedAfterLeft);
            Assert.True(middleLockedAfterRight);
        }

        [Fact]
        public void AHeroSpellHealsAndItsCooldownRuns()
        {
            // One level scheme with a Heal effect and a 0.5 cooldown is all the spell needs here.
            var scheme = new Assets.CodeBase.Gameplay.Mechanics.Skills.SpellLevelScheme { EffectTypeId = EffectTypeId.Heal, Cooldown = 0.5f };
            var spell = new Assets.CodeBase.Gameplay.Mechanics.Skills.ActiveSpell { PrototypeId = 999, LevelScheme = new List<Assets.CodeBase.Gameplay.Mechanics.Skills.SpellLevelScheme> { scheme } };
            Location.RunFrames(1);
            spell.Initialize(Location.Player);
            Location.Player.RestoreFullHp();
            // Losing 10 from full gives a known baseline of MaxHp − 10 that healed is measured
            // against.
            Location.Player.ModifyCurrentHp(-10);

            spell.PerformAction();
            Location.RunFrames(5);
            // Cooldown is read right after the cast, while it must still be running, then again
            // after 30 more frames, when the test expects it back at 0.
            float healed = Location.Player.CurrentHp - (Location.Player.MaxHp.Effective - 10), cooldown = Assets.CodeBase.Common.Game.Cooldowns.GetCooldownState(spell);
            Location.RunFrames(30);
            Location.Player.RestoreFullHp();

            Assert.True(healed > 0, healed.ToString());
            Assert.True(cooldown > 0);
            Assert.Equal(0, Assets.CodeBase.Common.Game.Cooldowns.GetCooldownState(spell));
        }

        /// <summary>A knife a new monster throws (ThrowProjectiles, launched at its ability clip's frame) touching a collider once past its spawn's block
        /// immunity, the hero defending first; then what follows. The stand-in's physics sends no trigger messages, so OnTriggerEnter2D is sent as the engine would.</summary>
        private static (float HpLost, float StaminaLost, bool KnifeGone) KnifeTouches(System.Func<UnityEngine.Collider2D> contact, System.Action defend = null, System.Action<Projectile, MinionController> then = null)
        {
            MinionController monster = Location.Monster();
            // The prefab's parent is inactive, so the knife prefab never runs or shows up in
            // FindObjectsOfType, which returns active objects only.
            var prefabs = new UnityEngine.GameObject("KnifePrefab");
            prefabs.SetActive(false);
            var knifePrefab = new UnityEngine.GameObject("Knife");
            knifePrefab.transform.SetParent(prefabs.transform);
            // The chained AddComponent calls give one object a Rigidbody2D, a BoxCollider2D and
            // the Projectile itself.
            Projectile prefab = knifePrefab.AddComponent<UnityEngine.Rigidbody2D>().gameObject.AddComponent<UnityEngine.BoxCollider2D>().gameObject.AddComponent<Projectile>();
            (prefab.OnReach, prefab.OnBlocked, prefab.OnRepelledWithShield) = (Reached.Destroy, Reached.FallNeutralized, Reached.BounceToPlayer);
            ThrowProjectiles thrower = Location.Container.InstantiateComponent<ThrowProjectiles>(monster.gameObject);
            (thrower.ProjectilePref, thrower.LinearSpeed, thrower.OnReachEffect, thrower.ReachEffectAoe, thrower.ReachEffectValue, thrower.StaminaDamageOnBlock, thrower.ReachEffectElement) =
                (prefab, 5, EffectTypeId.Damage, 100, 10, 10, Mechanics.Element.Physical); // its element as the inspector sets it (left Unknown it replaces the effect's)
            Location.RunFrames(1);
            // Knives already in the scene are snapshotted so Except leaves only the one thrown
            // now; Single fails if none or several appear.
            Projectile[] thrown = UnityEngine.Object.FindObjectsOfType<Projectile>();
            thrower.Act();
            // Act prepares the throw and the ability-frame callback launches it, as the clip's
            // event would.
            monster.Conductor.OnAbility1Frame();
            Projectile knife = System.Linq.Enumerable.Single(System.Linq.Enumerable.Except(UnityEngine.Object.FindObjectsOfType<Projectile>(), thrown));
            // Fifteen frames carry the knife past its spawn's block immunity before it touches
            // anything.
            Location.RunFrames(15);
            Location.Player.RestoreFullHp();
            Location.Player.ModifyStamina(Location.Player.MaxStamina.Effective);
            defend?.Invoke();
            float stamina = Location.Player.Stamina;
            // The knife is moved onto the contact collider and its trigger handler called directly
            // with it.
            knife.transform.position = contact().transform.position;
            knife.OnTriggerEnter2D(contact());
            Location.RunFrames(3);
            // Measured before then runs, so a repelled knife's later hit on its thrower is not in
            // the hero's numbers; !knife uses Unity's object check, true once the knife is
            // destroyed.
            var result = (Location.Player.MaxHp.Effective - Location.Player.CurrentHp, stamina - Location.Player.Stamina, !knife);
            then?.Invoke(knife, monster);
            new HideShieldCommand().Execute(Location.Hero);
            // The inactive prefab parent and any knife still alive are destroyed so they do not
            // carry into later tests.
            UnityEngine.Object.Destroy(prefabs);
            if (knife)
                UnityEngine.Object.Destroy(knife.gameObject);
            Location.Resolve<EnemyPackController>().KillActivePack();
            Location.RunFrames(5);
            Location.Player.RestoreFullHp();
            return result;
        }

        /// <summary>Frames up to whole seconds since the given frame, so the once-a-second timers (HP regeneration) tick for the tests after as before.</summary>
        private static void RunToWholeSeconds(int since) => Location.RunFrames((60 - (UnityEngine.Time.frameCount - since) % 60) % 60);

        [Fact]
        public void AThrownKnifeHitsTheHeroIsBlockedOrIsRepelledBackAtTheMonster()
        {
            // RunToWholeSeconds pads from this frame to a multiple of 60: if 130 ran, 130 % 60 =
            // 10, so 50 more run; if 120 ran, (60 − 0) % 60 = 0.
            int start = UnityEngine.Time.frameCount;
            // A bare collider on the PlayerShield layer is what the knife touches in the block and
            // repel cases.
            var shield = new UnityEngine.GameObject("Shield") { layer = UnityEngine.LayerMask.NameToLayer("PlayerShield") }.AddComponent<UnityEngine.CircleCollider2D>();
            var blows = new List<TakenDamage>();
            var hit = KnifeTouches(() => Location.Hero.HitDetector.HitBoxCollider);
            // Holding the shield 20 frames puts the touch past the parry window, so the knife is
            // blocked and falls neutralized; raising it just before the touch, as in the repelled
            // case, bounces it back.
            var blocked = KnifeTouches(() => shield, () => { new BringShieldCommand().Execute(Location.Hero); Location.RunFrames(20); });
            var repelled = KnifeTouches(() => shield, () => new BringShieldCommand().Execute(Location.Hero), (knife, monster) =>
            {
                // The monster is subscribed only now, so its list sees just the returned knife's
                // hit.
                monster.Monster.DamageTaken += blows.Add;
                knife.transform.position = monster.transform.position; // flown back to its thrower
                knife.OnTriggerEnter2D(monster.HitDetector.HitBoxCollider);
                Location.RunFrames(3);
            });
            UnityEngine.Object.Destroy(shield.gameObject);
            RunToWholeSeconds(start);

            Assert.Equal(10, hit.HpLost);
            Assert.True(hit.KnifeGone);
            Assert.Equal(0, blocked.HpLost);
            Assert.Equal(20, blocked.StaminaLost); // its 10 on block, as the hero's stamina config rates a blocked blow
            Assert.False(blocked.KnifeGone);
            Assert.Equal(0, repelled.HpLost);
            Assert.Equal(15, repelled.StaminaLost); // the config's repel cost
            // The bounced knife hits its thrower for the same 10 it carried.
            Assert.Equal(10, Assert.Single(blows).ActualDamage);
        }

        [Fact]
        public void AFastHitUnderABloodEnchantHeatsItsVibranceSpellWhichCools()
        {
            int start = UnityEngine.Time.frameCount;
            // One level scheme with BloodEnchant, overheat max 100 and step 10, so one hit should
            // add exactly 10.
            var spell = new VibranceSpell { PrototypeId = 998, LevelScheme = new List<global::Gameplay.Mechanics.Skills.VibranceSpellLevelScheme> { new() { EnchantEffectTypeId = EffectTypeId.BloodEnchant, OverheatMax = 100, OverheatStep = 10 } } };
            Location.RunFrames(1);
            spell.Initialize(Location.Player);
            spell.Activate();

            // A single fast strike through BlowsTaken is the hit that heats the spell; its blow
            // list is not needed.
            BlowsTaken(_ => new FastAttackCommand().Execute(Location.Hero));
            float heat = spell.SpellEntity.OverheatLevel;
            Location.RunFrames(60);
            float cooled = spell.SpellEntity.OverheatLevel;
            // CleanUp runs before the asserts, so a failed check still leaves no active spell
            // behind.
            spell.CleanUp();
            RunToWholeSeconds(start);

            Assert.Equal(10, heat);
            Assert.Equal(0, cooled);
        }
    }
}
