/*
 * Spawns the visible start object for each attack setup whose Delay is gone and whose spawn and
 * destination positions are defined, parenting it under the producer's appearance. The start moves
 * from its spawn point to its starting position and sets MoveCompleted when done;
 * MarkShuffledStackReadySystem waits for that flag. The start's entity receives the attack data
 * from the setup, including the pregenerated id as its DirectedAttackId. It is then flagged
 * DirectedAttackStart, which triggers ShowDirectedAttackMarkerSystem. The setup entity itself is
 * destroyed by the cleanup system later in the same frame.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Abstract;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Entitas;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Systems
{
    public class InitializeDirectedAttackSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _setups;

        public InitializeDirectedAttackSystem(GameContext game) : base(4)
        {
            _setups = game.GetGroup(GameMatcher
                .AllOf(
                    GameMatcher.DirectedAttackSetup,
                    GameMatcher.WorldPosition,
                    GameMatcher.StartingPosition,
                    GameMatcher.InstantiatingPosition,
                    GameMatcher.Producer)
                .NoneOf(
                    GameMatcher.Delay));
        }

        public override void Execute()
        {
            foreach (GameEntity setup in _setups.GetEntities(Buffer))
            {
                IAppearance producerAppearance = setup.Producer.Appearance;
            
                // A producer whose appearance is gone gets no start object, and the cleanup still
                // destroys the setup, so that attack is dropped.
                if (producerAppearance.IsDestroyedOrNull() == false)
                    SetupAttack(
                        setup,
                        producerAppearance.transform,
                        setup.DirectedAttackSetup.ImpactMarker);
            }
        }

        private void SetupAttack(GameEntity setup, Transform producerTransform, Behaviors.ImpactMarkerSetup impactSetup)
        {
            Behaviors.AttackStartSetup startSetup = setup.DirectedAttackSetup.Start;
            
            // The start is instantiated at the precomputed spawn point with no rotation. It is
            // turned toward its look-at point only when LookAtImpact is set, and blinks only when
            // a blink is configured. In the move that follows, TakePositionDuration includes the
            // pre-move delay: a total of 1.5 with a delay of 0.5 waits 0.5 and then travels for 1.
            Behaviors.DirectedAttackStart attack =
                Assets.CodeBase.Infrastructure.Injected.Instantiate(
                        startSetup.Prefab,
                        setup.InstantiatingPosition.Position,
                        Quaternion.identity,
                        producerTransform)
                    .With(x => x.LookAt(setup.InstantiatingPosition.LookAtPoint), startSetup.LookAtImpact)
                    .With(x => x.ShowBlink(startSetup.Blink, startSetup.BlinkDuration), startSetup.Blink != null);

            // Move effect is independent from attack, so we can ignore its`s end
            // ReSharper disable once ReturnValueOfPureMethodIsNotUsed
            attack.MoveToPosition(
                    setup.StartingPosition.Position,
                    startSetup.TakePositionDuration - startSetup.DelayBeforeTakePosition,
                    startSetup.DelayBeforeTakePosition,
                    setup.isBossDependant,
                    setup.StartingPosition.LookAtPoint)
                .Then(x => attack.Entity.isMoveCompleted = true);

            // The pregenerated id becomes the unique DirectedAttackId used for lookups by the
            // shuffle systems. Effect lists are added only when non-empty. Delay comes from the
            // start setup, and WorldPosition is the start setup's transform rather than the spawn
            // point.
            _ = attack.Entity
                .AddDirectedAttackId(setup.PregeneratedDirectedAttackId)
                .AddDirectedAttackPrefab(setup.DirectedAttackSetup.Prefab)
                .AddDamage(setup.DirectedAttackSetup.Damage)
                .Do(x => x.AddEffects(setup.DirectedAttackSetup.Effects), setup.DirectedAttackSetup.Effects.IsNullOrEmpty() == false)
                .Do(x => x.AddGuaranteedEffects(setup.DirectedAttackSetup.GuaranteedEffects), setup.DirectedAttackSetup.GuaranteedEffects.IsNullOrEmpty() == false)
                .AddProducer(setup.Producer)
                .AddDelay(setup.DirectedAttackSetup.Start.Delay)
                .AddWorldPosition(startSetup.transform.position)
                .AddImpactSetup(impactSetup)
                .With(x =>
                {
                    x.isBossDependant = setup.isBossDependant;
                })
                .With(x =>
                {
                    // Boss-dependant starts get the producer as their Affectable.
                    x.ReplaceAffectable(setup.Producer);
                }, setup.isBossDependant)
                .isDirectedAttackStart = true;
        }
    }
}
