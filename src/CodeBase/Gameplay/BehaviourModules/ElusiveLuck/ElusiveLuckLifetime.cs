/*
 * Turns an enemy into a timed target that leaves after a fixed lifetime. Start marks it immortal,
 * adds immunity to explosion effects and sets five elemental resist base stats to 1. It then arms
 * a countdown that begins on the first of two events: entering battle or taking damage. Update
 * runs the countdown while the monster is alive. At zero it records one achievement update and
 * kills the monster through its parent.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Assets.Entitas;
using Gameplay.Combat.Attacks;
using Mechanics;

namespace CodeBase.Gameplay.BehaviourModules.ElusiveLuck
{
    public class ElusiveLuckLifetime : EnemyDependant
    {
        public float Lifetime = 15f;

        private float _lifetimeLeft;

        private ITime _time;
        private bool _counting;

        [Zenject.Inject]
        private void Construct(ITime time) => 
            _time = time;

        protected override void OnStart()
        {
            base.OnStart();
            
            Monster.Immortalize();
            Monster.State.ImmunityToEffects.Add(EffectTypeId.Explosion);
            
            Monster
                .With(x => x.MainStats[StatsMain.ResistBlood].Base = 1f)
                .With(x => x.MainStats[StatsMain.ResistRadiance].Base = 1f)
                .With(x => x.MainStats[StatsMain.ResistFire].Base = 1f)
                .With(x => x.MainStats[StatsMain.ResistIce].Base = 1f)
                .With(x => x.MainStats[StatsMain.ResistPoison].Base = 1f);

            Parent.OnEnteredBattle += StartCountdown;
            Monster.DamageTaken += StartCountdownOnDamage;
        }

        public override void Update()
        {
            base.Update();
            
            if(Monster.IsDead || !_counting)
                return;
            
            // The countdown uses the injected time service's delta, not Unity's Time.
            _lifetimeLeft -= _time.DeltaTime;
            
            if(_lifetimeLeft <= 0f)
            {
                CreateEntity.AsAchievementUpdate(AchievementTypeId.ElusiveLuck, 1);
                Parent.KillMonster();
            }
        }

        /// <summary>
        /// Both handlers are removed here. The damage handler may already have removed itself;
        /// removing it again is harmless.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
            Parent.OnEnteredBattle -= StartCountdown;
            Monster.DamageTaken -= StartCountdownOnDamage;
        }

        private void StartCountdownOnDamage(TakenDamage a)
        {
            // The handler unsubscribes itself, so only the first damage taken can start the
            // countdown.
            Monster.DamageTaken -= StartCountdownOnDamage;
            StartCountdown();
        }

        private void StartCountdown()
        {
            // Whichever trigger comes second does not reset the remaining time. For example,
            // entering battle and then being hit 5 seconds later keeps 10 of the default 15
            // seconds.
            if(_counting)
                return;
            
            _lifetimeLeft = Lifetime;
            _counting = true;
        }
    }
}
