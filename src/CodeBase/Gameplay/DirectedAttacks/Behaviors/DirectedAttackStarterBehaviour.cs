/*
 * Starts a directed attack by picking a random attack container among this object's children, then
 * a random attack array from that container. It then spawns an entity carrying the array, with the
 * parent monster as producer, or the environment when there is no parent. Containers are gathered
 * once in OnAwake and Activate relies on them, and Activate runs on start when ActivateOnStart is
 * set.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules;
using Gameplay.Bosses.Magician.Behaviours;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.DirectedAttacks.Behaviors
{
    public class DirectedAttackStarterBehaviour : EnemyDependant
    {
        public bool ActivateOnStart;
        
        private DirectedAttackContainer[] _attackContainers;

        protected override void OnAwake()
        {
            base.OnAwake();
            _attackContainers = GetComponentsInChildren<DirectedAttackContainer>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (ActivateOnStart)
                Activate();
        }
        
        public void Activate()
        {
            var attackArray = _attackContainers.PickRandom().DirectedAttackArrays.PickRandom();
            Assets.Entitas.CreateEntity
                .Empty()
                .AddProducer(Parent != null ? (IAffectable)Parent.Monster : EnvironmentProducer.Instance)
                .AddDirectedAttackArray(attackArray);
        }
    }
}
