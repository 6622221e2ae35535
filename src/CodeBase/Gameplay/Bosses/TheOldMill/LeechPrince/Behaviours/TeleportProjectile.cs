/*
 * A projectile tied to a parent enemy that moves by tween and applies effects on trigger entry,
 * and is torn down when its parent monster dies. LeechPrinceBehavior sets its producer and
 * destination right after instantiating it.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Components.ObjectMovement;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Common.Behaviours;
using Common;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.Behaviours
{
    public class TeleportProjectile : EnemyDependant
    {
        public TweenedMove Move;
        public ApplyEffectOnTriggerEnter EffectsOnTriggerEnter;

        protected override void OnStart()
        {
            base.OnStart();
            
            Parent.MonsterKilled += OnMonsterSubKilled;
        }

        public void SetDestination(Vector3 destination)
        {
            Move.Destination = destination;
        }

        public void SetEffectProducer(IAffectable producer)
        {
            EffectsOnTriggerEnter.SetProducer(producer);
        }

        private void OnMonsterSubKilled(MonsterKilledArgs e)
        {
            // Movement, collider and trigger effects stop at once, so nothing hits after the
            // death; the object itself is destroyed one frame later, only if it still exists.
            Move.Cancel();
            Move.enabled = false;
            GetComponent<Collider2D>()?.With<Collider2D>(x => x.enabled = false);
            EffectsOnTriggerEnter.enabled = false;
            this.OneFrameWithCoroutine(() =>
            {
                if(gameObject)
                    Destroy(gameObject);
            });
        }

        public override void CleanUp()
        {
            base.CleanUp();
            
            // Parent may already be gone at cleanup, so the unsubscribe is guarded.
            if(Parent)
                Parent.MonsterKilled -= OnMonsterSubKilled;
        }
    }
}
