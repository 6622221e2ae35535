/*
 * Fires ValueReached once when the bleed value on the first monster of the active enemy pack
 * reaches the expected value. Its owner must call Update repeatedly. _reached holds the result
 * until Reset, and CleanUp also drops all subscribers.
 */
using System;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;

namespace Gameplay.BehaviourModules.Tutorial.VibranceTutorial
{
    public class BleedObserver
    {
        public event Action ValueReached;
        
        private readonly BleedStackEvaluationSystem _bleedStackEvaluationSystem;
        private readonly EnemyPackController _enemyPack;
        private readonly float _expectedValue;
        private bool _reached;
        
        public BleedObserver(EffectContext effectContext, EnemyPackController enemyPack, float expectedValue)
        {
            _enemyPack = enemyPack;
            _expectedValue = expectedValue;

            _bleedStackEvaluationSystem = new BleedStackEvaluationSystem(effectContext);
        }

        public void Update()
        {
            if (_reached)
                return;
            
            // With an empty active pack, nothing is checked and nothing fires.
            if (_enemyPack.ActivePack.Count <= 0)
                return;
            
            // Example: with an expected value of 3, a bleed value of 3 or more fires ValueReached
            // and latches _reached.
            if (_bleedStackEvaluationSystem.Evaluate(_enemyPack.ActivePack[0].Monster) >= _expectedValue)
            {
                ValueReached?.Invoke();
                _reached = true;
            }
        }

        public void CleanUp()
        {
            ValueReached = null;
            Reset();
        }

        public void Reset() =>
            _reached = false;
    }
}
