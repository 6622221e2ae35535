/*
 * Watches for the vibrance step of the tutorial to be completed. After Activate, it listens for
 * affection entities gaining CooldownReset and looks up the spell by id in the game context. It
 * raises Complete once, the first time that spell's vibrance effect is BloodHealVibrance. While
 * active, Update keeps the bleed on the first monster of the active enemy pack from expiring
 * through MakeBleedEndlessSystem. CleanUp clears the flags and detaches the group listener.
 */
using System;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;

namespace Gameplay.BehaviourModules.Tutorial.VibranceTutorial
{
    public class VibranceObserver
    {
        private readonly GameContext _gameContext;
        private readonly EnemyPackController _enemyPack;
        private readonly IGroup<AffectionEntity> _vibranceGroup;
        private readonly MakeBleedEndlessSystem _makeBleedEndlessSystem;

        private bool _completed;
        private bool _activated;

        public event Action Complete;

        public VibranceObserver(
            GameContext gameContext,
            AffectionContext affectionContext,
            EffectContext effectContext,
            EnemyPackController enemyPack)
        {
            _gameContext = gameContext;
            _enemyPack = enemyPack;
            _vibranceGroup = affectionContext.GetGroup(AffectionMatcher.CooldownReset);
            _makeBleedEndlessSystem = new MakeBleedEndlessSystem(effectContext);
        }

        public void Activate()
        {
            if (_activated)
                return;

            // Earlier subscribers are dropped here, so handlers for Complete must be attached
            // after Activate is called.
            Complete = null;
            _vibranceGroup.OnEntityAdded += OnEntityAdded;
            _activated = true;
        }

        public void Update()
        {
            if (!_activated)
                return;

            // With no active monsters there is no bleed target, so nothing is done this frame.
            if (_enemyPack.ActivePack.Count <= 0) return;
            _makeBleedEndlessSystem.Execute(_enemyPack.ActivePack[0].Monster);
        }

        public void CleanUp()
        {
            Reset();
            _vibranceGroup.OnEntityAdded -= OnEntityAdded;
        }

        public void Reset()
        {
            _activated = false;
            _completed = false;
        }

        private void OnEntityAdded(IGroup<AffectionEntity> group, AffectionEntity entity, int index,
            IComponent component)
        {
            // _completed makes Complete fire at most once until Reset clears it.
            if (_completed)
                return;

            if (!entity.hasCooldownReset)
                return;

            GameEntity spellEntity = _gameContext.GetEntityWithSpellId(entity.cooldownReset.SpellId);
            if (!spellEntity.hasVibranceSpell)
                return;

            if (spellEntity.VibranceSpell.VibranceEffectTypeId == EntityIds.EffectTypeId.BloodHealVibrance)
            {
                _completed = true;
                Complete?.Invoke();
            }
        }
    }
}
