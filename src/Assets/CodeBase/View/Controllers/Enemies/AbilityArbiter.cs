/*
 * Each time Update is called, and when the interval allows, this class picks and fires one of the
 * parent monster's active, ready behaviour modules. The wait starts at one second and is then set
 * by the last fired ability's AfterActionDelay. Resolve chooses the module with the highest
 * Priority. It first drops AttackBehaviour modules whenever any member of EnemyPack.ActivePack is
 * in an attack state or in an active auto-attack series. Disable, a null or inactive parent and
 * ActionsAllowed all gate the timer.
 */
using System.Collections.Generic;
using System.Linq;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Controllers.Enemies.Abstract;
using CodeBase.Gameplay.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Enemies.Abilities;
using Gameplay.BehaviourModules.Common;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class AbilityArbiter
    {
        private const float ReadyCheckIntervalSeconds = 1f;

        private float _actionDelay = ReadyCheckIntervalSeconds;
        private float _lastActionTime;
        
        private IBehaviour _readyAbility;
        
        private readonly ITime _time;
        
        private bool _disabled;
        
        public IGameMonster Parent { get; }
        public bool ActionsAllowed { get; set; }
        public bool IngoreCoordinator { get; set; }

        public AbilityArbiter(IGameMonster parent, ITime time)
        {
            Parent = parent;
            _time = time;
        }
        
        
        public void Update()
        {
            if(_disabled || !Parent.IsActive)
                return;

            // The timestamp is taken even when nothing was ready, so readiness is checked again
            // only after another _actionDelay.
            if (ActionsAllowed && _time.Current - _lastActionTime >= _actionDelay)
            {
                ExecuteActionIfReady();
                _lastActionTime = _time.Current;
            }
        }
        
        public void Disable() => _disabled = true;

        public void Enable() => _disabled = false;

        public void Reset() => _lastActionTime = _time.Current;

        public IBehaviour Resolve(IEnumerable<IBehaviour> toResolve)
        {
            // These checks cover the whole active pack, not just Parent, so this monster's attacks
            // are held back while any packmate is attacking.
            bool blowExists = EnemyPack.ActivePack.Exists(x => x != null && x.Conductor?.IsInAttackState() == true);
            
            bool burnExists = EnemyPack.ActivePack
                .Exists(x => x != null && x.GetBehaviour<AutoAttack>()?.IsInActiveAttackSeries == true);
            
            if (blowExists || burnExists)
            {
                return toResolve
                    .Except(x => x is AttackBehaviour)
                    .FindMax(x => (int)x.Priority);
            }
            
            return toResolve.FindMax(x => (int)x.Priority);
        }

        private void ExecuteActionIfReady()
        {
            _readyAbility = Resolve(ReadyModules());

            if (_readyAbility == null)
                return;

            _readyAbility.Act();

            // Example: an ability with AfterActionDelay 2.5 means the next attempt comes no sooner
            // than 2.5 seconds later; a null delay falls back to 1 second.
            _actionDelay = _readyAbility.AfterActionDelay ?? ReadyCheckIntervalSeconds;
        }

        private IEnumerable<IBehaviour> ReadyModules()
        {
            return Parent.AttachedModules?.Where(x => x.IsActive && x.IsReady()) ?? Enumerable.Empty<IBehaviour>();
        }

        public float GetCurrentDelay()
        {
            return _actionDelay;
        }
    }
}
