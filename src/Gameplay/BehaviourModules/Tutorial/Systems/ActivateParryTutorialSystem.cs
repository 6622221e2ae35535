/*
 * Moves the tutorial from blocking to parrying. Once four blocks are counted, it swaps BlocksMade
 * for a ParriesMade counter at 0 and queues the CombatParryTutorial scenario. It also interrupts
 * every monster in the game context and turns the player's parry hint on. Unlike the
 * TutorialCountSystem-based steps, it keeps its own group and buffer and publishes no
 * remaining-count tip.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay;
using CodeBase.Settings;
using Entitas;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.BehaviourModules.Tutorial.Systems
{
    public class ActivateParryTutorialSystem : ReactiveSystem<TutorialEntity>
    {
        private const int Limit = 4;
        private readonly IGroup<TutorialEntity> _counters;
        private readonly IGroup<GameEntity> _monsters;
        /// <summary>
        /// Holds a copy of the group's entities, so removing components inside the loop does not
        /// change the collection being walked.
        /// </summary>
        private readonly List<TutorialEntity> _buffer = new(1);

        public ActivateParryTutorialSystem(
            TutorialContext tutorial,
            ISettings settings,
            GameContext gameContext) : base(tutorial)
        {
            _counters = tutorial.GetGroup(
                TutorialMatcher.AllOf(
                    TutorialMatcher.TutorialProgress,
                    TutorialMatcher.BlocksMade));

            _monsters = gameContext.GetGroup(GameMatcher.GameMonster);
        }

        protected override ICollector<TutorialEntity> GetTrigger(IContext<TutorialEntity> context) =>
            context.CreateCollector(TutorialMatcher.BlocksMade.Added());

        protected override bool Filter(TutorialEntity entity) => true;

        protected override void Execute(List<TutorialEntity> entities)
        {
            foreach (var progress in _counters.GetEntities(_buffer))
            {
                // Four blocks are required. With BlocksMade at 3, count is 1 and nothing happens;
                // at 4, count is 0 and the switch runs.
                var count = Limit - progress.BlocksMade;
                if (count <= 0)
                {
                    progress
                       .AddParriesMade(0)
                       .RemoveBlocksMade();

                    CreateTutorialEntity
                       .Empty()
                       .AddScenarioId(DialogScenarioId.CombatParryTutorial);

                    InterruptMonsters();
                    Player.Get.State.SetParryHintActive(true);
                }
            }
        }

        private void InterruptMonsters()
        {
            foreach (GameEntity monster in _monsters)
            {
                monster.GameMonster.Monster.Interrupt();
            }
        }
    }
}
