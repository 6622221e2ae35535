/*
 * When an attack start entity has its game object, producer, impact setup and DirectedAttackStart
 * flag together, spawns its impact marker. The marker is placed at the marker setup's position
 * under the producer's appearance. It is initialized with its visible duration and subscribed,
 * through SubscribeDestroy, to the start object.
 */
using Assets.CodeBase.Infrastructure;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Entitas;
using Gameplay.DirectedAttacks.Behaviors;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.DirectedAttacks.Systems
{
    public class ShowDirectedAttackMarkerSystem : ReactiveSystem<GameEntity>
    {
        public ShowDirectedAttackMarkerSystem(GameContext game) : base(game) { }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context
                .CreateCollector(GameMatcher
                    .AllOf(
                        GameMatcher.DirectedAttackStart,
                        GameMatcher.GameObj,
                        GameMatcher.Producer,
                        GameMatcher.ImpactSetup)
                    .Added());

        /// <summary>
        /// Entities that lost their impact setup before the collector was processed are skipped.
        /// </summary>
        protected override bool Filter(GameEntity setup) =>
            setup.hasImpactSetup;
        
        protected override void Execute(List<GameEntity> setups)
        {
            // Each matching start gets exactly one marker, because the collector fires only when
            // the full set of components is added.
            foreach (GameEntity setup in setups)
                ShowMarker(setup.ImpactSetup, setup.GameObj, setup.Producer.Appearance.transform);
        }

        private static void ShowMarker(ImpactMarkerSetup impactSetup, GameObject startGameObject, Transform producerTransform) =>
            Injected.Instantiate(
                    impactSetup.Prefab,
                    impactSetup.transform.position,
                    Quaternion.identity,
                    producerTransform)
                .Initialize(impactSetup.VisibleSeconds)
                .SubscribeDestroy(startGameObject);
    }
}
