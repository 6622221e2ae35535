/*
 * Starts the riposte step once the player has parried four times. It reacts to ParriesMade being
 * added or replaced, and at four parries swaps that counter for RipostesMade at 0. It then
 * interrupts every game monster and sets its stamina to a fixed value, and queues the
 * CombatRiposteTutorial scenario. It also hides the mouse on the parry indicator when that
 * indicator is the tutorial version. No remaining-count tip is published during this step.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules.ParryIndication;
using CodeBase.Settings;
using Entitas;
using Gameplay.BehaviourModules.Tutorial.Behaviours;
using Infrastructure.Injection;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateRiposteTutorialSystem : TutorialCountSystem
    {
        private const int DummyStaminaForRiposte = 30;

        private readonly LazyResolve<ParryIndicator> _parryIndicator;
        private readonly IGroup<GameEntity> _monsters;

        public ActivateRiposteTutorialSystem(
            TutorialContext tutorial,
            ISettings settings,
            GameContext gameContext,
            LazyResolve<ParryIndicator> parryIndicator) : base(tutorial, settings)
        {
            _monsters = gameContext.GetGroup(GameMatcher.GameMonster);
            _parryIndicator = parryIndicator;
        }

        protected override IMatcher<TutorialEntity> MatherForCounts() =>
            TutorialMatcher.AllOf(
                TutorialMatcher.TutorialProgress,
                TutorialMatcher.ParriesMade);

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.ParriesMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (var progress in Counters.GetEntities(Buffer))
            {
                // Below four parries the loop just moves on. With ParriesMade at 4, count is 0 and
                // the step switches.
                var count = 4 - progress.ParriesMade;
                if (count > 0) continue;
                          
                progress
                   .AddRipostesMade(0)
                   .RemoveParriesMade();
                    
                InterruptMonsters();

                CreateTutorialEntity
                   .Empty()
                   .AddScenarioId(DialogScenarioId.CombatRiposteTutorial);

                DisableMouse();
            }
        }

        private void DisableMouse()
        {
            // Only the tutorial parry indicator exposes SetMouseVisibility; any other resolved
            // indicator is left as it is.
            if (_parryIndicator.Value is TutorialParryIndicator parryIndicator) parryIndicator.SetMouseVisibility(false);
        }

        private void InterruptMonsters()
        {
            foreach (GameEntity monster in _monsters)
            {
                monster.GameMonster.Monster.Interrupt();
                // Stamina is set after Interrupt, so every monster starts the riposte step with
                // DummyStaminaForRiposte.
                monster.GameMonster.Monster.Stamina = DummyStaminaForRiposte;
            }
        }
    }
}
