/*
 * Restarts a tutorial step when a collider on the PlayerTrigger layer enters this object's
 * trigger. It destroys tutorial entities that have BlocksMade, ParriesMade or StackingBleed and
 * turns the parry hint off. After Delay.For(1, …) it creates one tutorial entity flagged with both
 * TutorialProgress and StackingBleed. Destroying the controller also turns the parry hint off.
 * Each time the player enters, this reset-and-start sequence runs again.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using static Assets.CodeBase.Gameplay.Player;
using Assets.CodeBase.View.Controllers;
using Gameplay.BehaviourModules.Tutorial.Behaviours;
using Gameplay.Components;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Tutorial
{
    public class TutorialRunnerPart2 : ControllerBase
    {
        public TutorialParryIndicator ParryIndicator;
        
        private TutorialContext _context;
        
        [Inject]
        void Construct(TutorialContext context) =>
            _context = context;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision.IsOfLayer("PlayerTrigger"))
                OnPlayerEnters();
        }

        protected override void OnDestroying()
        {
            Get.State.SetParryHintActive(false);
            base.OnDestroying();
        }

        private void OnPlayerEnters()
        {
            ResetTutorial();
            
            global::Common.Delay.For(1, StartTutorial);
        }

        private void ResetTutorial()
        {
            var entities = _context.GetGroup(TutorialMatcher
                .AnyOf(TutorialMatcher.BlocksMade,TutorialMatcher.ParriesMade, TutorialMatcher.StackingBleed));

            // Walks from the end because destroying an entity can remove it from this group and
            // shrink it. With three matches, it destroys indices 2, 1 and then 0.
            for (int i = entities.count - 1; i >= 0; i--)
                entities.GetEntities()[i].SafeDestroy();

            Get.State.SetParryHintActive(false);
        }
        
        private void StartTutorial()
        {
            CreateTutorialEntity.Empty().With(x => x.isTutorialProgress = true).isStackingBleed = true;
            
        }
        
    }
}
