/*
 * Saves a monster's hit points for one object and restores how the object looks when progress
 * loads. On load, a saved 0 shows the dead sprite and kills the monster. A saved value below the
 * effective max HP copies that value into the monster and shows the damaged sprite. Any other
 * value is ignored. On save, a value is written only when current HP differs from max HP.
 */
using CodeBase.Gameplay.BehaviourModules;
using System;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
    [RequireComponent(typeof(EnemyDependant))]
    public class SaveDamagedObject : SaveIntState
    {
        public Sprite DamagedSprite;
        public Sprite DeadSprite;
        SpriteRenderer _spriteRenderer;
        EnemyDependant _enemyDependant;

        protected override void OnAwake()
        {
            base.OnAwake();

            _spriteRenderer = GetComponent<SpriteRenderer>();
            _enemyDependant = GetComponent<EnemyDependant>();
        }

        protected override void SetStateValue(int currentHp)
        {
            // A saved 0 is checked first, so it always means dead, even though 0 is also below max
            // HP.
            if (currentHp == 0)
            {
                SetDeadState();
                return;
            }
            // A saved value at or above the effective max leaves the monster and sprite as they
            // are.
            if (currentHp < _enemyDependant.Monster.MaxHp.Effective)
                SetDamagedState(currentHp);
        }

        void SetDamagedState(int currentHp)
        {
            _enemyDependant.Monster.CurrentHp = currentHp;
            _spriteRenderer.sprite = DamagedSprite;
        }

        void SetDeadState()
        {
            _spriteRenderer.sprite = DeadSprite;
            _enemyDependant.Monster.Kill();
        }

        protected override int? GetStateValue()
        {
            var max = _enemyDependant.Monster.MaxHp.Effective;

            var current = _enemyDependant.Monster.CurrentHp;

            // Returns null while current equals max, so an undamaged object writes no entry. Any
            // other HP, for example 3 of 10, is returned for saving.
            return Math.Abs(max - current) > float.Epsilon ? (int?)current : null;
        }
    }
}
