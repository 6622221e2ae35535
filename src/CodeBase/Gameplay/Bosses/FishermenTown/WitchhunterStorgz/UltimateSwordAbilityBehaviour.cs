/*
 * Plays the witchhunter's ultimate as three chained phases driven by conductor callbacks.
 * PlayUltimate installs a frame callback on the start ability slot that moves the boss to
 * PlayingPoint, plus a Custom1 callback that hides the sprite and starts the sword ability.
 * OnSwordUltimate, handed to the sword, shows the sprite again, installs the return move to
 * OriginalPoint on the end ability slot and swaps Custom1 for EndUltimate. EndUltimate cleans up
 * the sword and nulls the callbacks this class installed, so the conductor holds them only while
 * an ultimate runs.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.Gameplay.Bosses.Common.Teleport;
using Entitas;
using Gameplay.Bosses.FishermenTown.WitchhunterStorgz;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Bosses.FishermenTown.WitchhunterStorgz
{
    public class UltimateSwordAbilityBehaviour : BehaviourModule
    {
        public SwordBehaviour Sword;
        public SpriteRenderer SpriteRenderer;
        public TeleportPoint OriginalPoint;
        public TeleportPoint PlayingPoint;
        /// <summary>
        /// These are the ability slots for the start and end phases. Only values 1 through 6
        /// install a frame callback; any other value still plays the ability, but without the move.
        /// </summary>
        public int BossStartAbilityIndex;
        public int BossEndAbilityIndex;
        public int SwordAbilityIndex;

        public Transform EffectsPoint;
        
        public MinionController Producer;
        
        public System.Collections.Generic.List<EffectDescription> EffectsOnUltimate = new();

        /// <summary>
        /// Both scales are taken in OnStart; MoveToPoint picks _turnedScale for a Turned point and
        /// _originalScale otherwise.
        /// </summary>
        private Vector3 _originalScale;
        private Vector3 _turnedScale;
        private IGroup<BossEntity> _teleportPointGroup;
        /// <summary>
        /// Reused buffer for group snapshots, so the reset loop in MoveToPoint does not allocate a
        /// new list on each call.
        /// </summary>
        private System.Collections.Generic.List<BossEntity> _teleportPointEntityBuffer = new(32);

        protected override void OnStart()
        {
            base.OnStart();
            
            _originalScale = transform.localScale;
            _turnedScale = _originalScale.X(-_originalScale.x);

            // Active teleport points that belong to the boss; MoveToPoint uses this group to
            // restore the starting set after the ultimate.
            _teleportPointGroup = Contexts.sharedInstance.boss
                .GetGroup(BossMatcher.AllOf(BossMatcher.BossDependant, BossMatcher.TeleportPoint, BossMatcher.Active));
        }

        public void PlayUltimate()
        {
            var conductor = Parent.Conductor;
            
            switch (BossStartAbilityIndex)
            {
                case 1:
                    conductor.Ability1FrameCallback = () => MoveToPoint(PlayingPoint);
                    break;
                case 2:
                    conductor.Ability2FrameCallback = () => MoveToPoint(PlayingPoint);
                    break;
                case 3:
                    conductor.Ability3FrameCallback = () => MoveToPoint(PlayingPoint);
                    break;
                case 4:
                    conductor.Ability4FrameCallback = () => MoveToPoint(PlayingPoint);
                    break;
                case 5:
                    conductor.Ability5FrameCallback = () => MoveToPoint(PlayingPoint);
                    break;
                case 6:
                    conductor.Ability6FrameCallback = () => MoveToPoint(PlayingPoint);
                    break;
            }

            // Custom1 marks the end of the start phase; the end phase later replaces this callback
            // with EndUltimate on the same slot.
            conductor.Custom1Callback = () => StartAbilityPhaseFinished();
          
            conductor.PlayAbility(BossStartAbilityIndex);
        }

        private void StartAbilityPhaseFinished()
        {
            SpriteRenderer.enabled = false;
            // Both callbacks are handed to the sword, which invokes them: OnSwordUltimate
            // continues the chain and ApplyEffects spawns the ultimate's effects.
            Sword.PlayAbility(SwordAbilityIndex, OnSwordUltimate, ApplyEffects);
        }

        private void OnSwordUltimate()
        {
            SpriteRenderer.enabled = true;
            var conductor = Parent.Conductor;
            
            // If both indices name the same slot, this replaces the earlier move to PlayingPoint
            // with the move back.
            switch (BossEndAbilityIndex)
            {
                case 1:
                    conductor.Ability1FrameCallback = () => MoveToPoint(OriginalPoint);
                    break;
                case 2:
                    conductor.Ability2FrameCallback = () => MoveToPoint(OriginalPoint);
                    break;
                case 3:
                    conductor.Ability3FrameCallback = () => MoveToPoint(OriginalPoint);
                    break;
                case 4:
                    conductor.Ability4FrameCallback = () => MoveToPoint(OriginalPoint);
                    break;
                case 5:
                    conductor.Ability5FrameCallback = () => MoveToPoint(OriginalPoint);
                    break;
                case 6:
                    conductor.Ability6FrameCallback = () => MoveToPoint(OriginalPoint);
                    break;
            }
            conductor.Custom1Callback = EndUltimate;
            
            conductor.PlayAbility(BossEndAbilityIndex);
        }

        private void EndUltimate()
        {
            Sword.Cleanup(SwordAbilityIndex);
            CleanupAfterAbility();
        }

        private void MoveToPoint(TeleportPoint point)
        {
            transform.SetWorldXYPreserveZ(point.transform.position);
            transform.localScale = point.Turned ? _turnedScale : _originalScale;

            // Returning to OriginalPoint resets the teleport points: each entity stays active only
            // if its point is a starting point. The group is first copied into the buffer because
            // clearing isActive can drop entities from the live group while the loop runs.
            if (point == OriginalPoint)
            {
                foreach (var entity in _teleportPointGroup.GetEntities(_teleportPointEntityBuffer))
                    entity.isActive = entity.TeleportPoint.IsStartingPoint;
            }
                
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // Releases the effect list, the group and the buffer held for teleport resets.
            EffectsOnUltimate.Clear();
            _teleportPointGroup = null;
            _teleportPointEntityBuffer?.Clear();
            _teleportPointEntityBuffer = null;
        }

        private void ApplyEffects()
        {
            foreach (var effect in EffectsOnUltimate)
            {
                // Each effect is created at EffectsPoint with Producer's Affectable as its source;
                // an empty list spawns nothing.
                CreateEffectEntity.AsEffect(effect, Producer.Affectable, EffectsPoint.position, true, 0f);
            }
        }

        private void CleanupAfterAbility()
        {
            // Nulls both phase slots and Custom1, so later conductor abilities on those slots no
            // longer teleport the boss or re-enter this chain.
            var conductor = Parent.Conductor;
            
            switch (BossStartAbilityIndex)
            {
                case 1:
                    conductor.Ability1FrameCallback = null;
                    break;
                case 2:
                    conductor.Ability2FrameCallback = null;
                    break;
                case 3:
                    conductor.Ability3FrameCallback = null;
                    break;
                case 4:
                    conductor.Ability4FrameCallback = null;
                    break;
                case 5:
                    conductor.Ability5FrameCallback = null;
                    break;
                case 6:
                    conductor.Ability6FrameCallback = null;
                    break;
            }
            switch (BossEndAbilityIndex)
            {
                case 1:
                    conductor.Ability1FrameCallback = null;
                    break;
                case 2:
                    conductor.Ability2FrameCallback = null;
                    break;
                case 3:
                    conductor.Ability3FrameCallback = null;
                    break;
                case 4:
                    conductor.Ability4FrameCallback = null;
                    break;
                case 5:
                    conductor.Ability5FrameCallback = null;
                    break;
                case 6:
                    conductor.Ability6FrameCallback = null;
                    break;
            }
            conductor.Custom1Callback = null;
        }
    }
}
