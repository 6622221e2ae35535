/*
 * Handles a ripostable attack that is parried while its producer has no stamina left. The producer
 * is interrupted, the ripostable side is staggered, the producer's stamina is modified and the
 * parry sound plays.
 */
using System.Collections.Generic;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Fx;
using Entitas;
using Infrastructure.Injection;
using Infrastructure.InputService;
using Mechanics;

namespace Gameplay.Combat.Parry.Systems
{
    public class StaggerOnZeroStaminaSystem : ReactiveSystem<AttackEntity>
    {
        private readonly ISoundService _soundService;
        private readonly LazyResolve<IFxService> _fxService;
        private readonly InputService _inputService;
        
        public StaggerOnZeroStaminaSystem(AttackContext attackContext, ISoundService soundService) : 
            base(attackContext) => 
            _soundService = soundService;

        protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> attackContext) => 
            attackContext.CreateCollector(AttackMatcher.Parried.Added());

        protected override bool Filter(AttackEntity attack) => 
            attack.isParried && attack.hasProducer && attack.hasRipostable;

        protected override void Execute(List<AttackEntity> attacks)
        {
            foreach (var attack in attacks)
            {
                // Only stamina at or below zero leads to the stagger; any positive stamina leaves
                // the parried attack untouched here.
                if (attack.Producer.Stamina <= 0)
                {
                    attack.Producer.Interrupt();
                    attack.Ripostable.Stagger();
                    // Passes the base maximum stamina divided by 0.66 to ModifyStamina; for a base
                    // of 66 that is 100.
                    attack.Producer.ModifyStamina(attack.Producer.MainStats[StatsMain.MaxStamina].Base / 0.66f);
                    _soundService.PlayParry();
                }
            }
        }
    }
}
