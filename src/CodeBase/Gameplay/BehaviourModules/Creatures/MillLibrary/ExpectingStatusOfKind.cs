/*
 * Keeps an enemy alive until it has shown every configured status effect kind, then fires a
 * one-time event. Awake copies the kinds into a working list and Start makes the monster immortal.
 * Each Update removes the kinds the monster currently has. When the list becomes empty, Update
 * records completion in the player's dialog knowledge and invokes AllStatusesApplied.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Entities;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories.Extensions;
using Gameplay.EffectProcessing.Common;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Creatures.MillLibrary
{
    public class ExpectingStatusOfKind : EnemyDependant
    {
        public List<EffectKind> EffectKinds;
        public UnityEvent AllStatusesApplied;
        
        private List<EffectKind> _effectsLeftToApply;
        private bool _allStatusesApplied;

        protected override void OnAwake()
        {
            base.OnAwake();
            // The configured list is copied, so removing entries while waiting leaves EffectKinds
            // itself unchanged.
            _effectsLeftToApply = new List<EffectKind>(EffectKinds);
        }
        
        protected override void OnStart()
        {
            base.OnStart();
            Monster.Immortalize();
        }
        
        public override void Update()
        {
            base.Update();
            MonitorStatuses();
        }
        
        private void MonitorStatuses()
        {
            // This flag makes completion happen once, even though the empty list would pass the
            // check on every later frame.
            if (_allStatusesApplied)
                return;
            
            // The loop runs backwards so a removal does not skip the next entry. Each kind is
            // dropped as soon as it is seen, so the kinds do not have to be present at the same
            // time.
            for (int i = _effectsLeftToApply.Count - 1; i >= 0; i--)
            {
                EffectKind kind = _effectsLeftToApply[i];
                
                if(Monster.HasStatusOfKind(kind))
                    _effectsLeftToApply.Remove(kind);
            }

            if (_effectsLeftToApply.Count == 0)
            {
                _allStatusesApplied = true;
                Player.Knowledge.Dialogs.OldMill.UntransformedEffectsCompleted = true;
                AllStatusesApplied?.Invoke();
            }
        }
    }
}
