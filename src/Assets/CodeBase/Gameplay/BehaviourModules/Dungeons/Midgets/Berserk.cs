/*
 * Rage-driven transformation for a monster. On start it seeds the minion entity with rage, max
 * rage and a 0.5 second period, so DecreaseRageOverTime drains one point every half second.
 * Entering battle creates three reactive effects that change rage on block, riposte and parry, and
 * refreshes the morph target. When rage reaches max, ability 1 is played; its frame callback runs
 * TransformToBig, which unsubscribes everything, destroys the effects, swaps to the new monster
 * and plays ability 1 again as a roar. Because CleanUp removes the callback first, the second play
 * does not trigger another transformation.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.BehaviourModules;
using Gameplay.Components;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets
{
    public class Berserk : BehaviourModule, ICopyable
    {
        public MorphToAnotherMonster MorphToAnotherMonster;

        private EffectEntity _rageOnBlocked;
        private EffectEntity _rageOnRiposte;
        private EffectEntity _rageDropOnParry;

        protected override void OnStart()
        {
            base.OnStart();

            Conductor.Ability1FrameCallback += TransformToBig;

            // These three components are what DecreaseRageOverTime's group matches on, so setting
            // them here enrolls the minion in rage decay.
            Parent.MinionEntity.ReplaceRage(Monster.Rage);
            Parent.MinionEntity.ReplaceMaxRage(Monster.MainStats[StatsMain.MaxRage].Effective);
            Parent.MinionEntity.ReplacePeriod(0.5f);
            Parent.OnEnteredBattle += OnEnteredBattle;
        }

        public override void Update()
        {
            if (Parent.IsActive == false || Player.IsDead)
                return;

            // Called on every frame while rage stays at or above max, until the transformation
            // callback fires.
            if (Parent.MinionEntity.Rage >= Parent.MinionEntity.MaxRage)
                Transform();
        }

        /// <summary>
        /// Gives the copy its own morph component targeting the same new monster and wires the new
        /// Berserk to it.
        /// </summary>
        public void CopyTo(GameObject other)
        {
            MorphToAnotherMonster morph = other.AddComponent<MorphToAnotherMonster>()
                .With(x => { x.SetMonster(MorphToAnotherMonster.NewMonster); });
            other.AddComponent<Berserk>().MorphToAnotherMonster = morph;
        }

        private void OnEnteredBattle()
        {
            ActivateRageGainEffects();
            MorphToAnotherMonster.RefreshMonsterAndController();
        }

        private void Transform() =>
            Conductor.PlayAbility(1);

        private void ActivateRageGainEffects()
        {
            _rageOnBlocked = CreateEffectEntity.AsReactiveEffect(RageOnBlockedImprint(), Monster, Monster);
            _rageOnRiposte = CreateEffectEntity.AsReactiveEffect(RageOnRiposteImprint(), Monster, Monster);
            _rageDropOnParry = CreateEffectEntity.AsReactiveEffect(RageDropOnParryImprint(), Monster, Monster);
        }

        private void DeactivateRageGainEffects()
        {
            _rageOnBlocked.SafeDestroy();
            _rageOnRiposte.SafeDestroy();
            _rageDropOnParry.SafeDestroy();
        }

        private void TransformToBig()
        {
            // CleanUp detaches the frame callback before ability 1 is played again below, so the
            // roar cannot re-enter this method.
            CleanUp();
            DeactivateRageGainEffects();
            MorphToAnotherMonster.SwapMonster();
            RoarSavagely();
        }

        private void RoarSavagely() =>
            Conductor.PlayAbility(1);

        /// <summary>
        /// Also destroys the rage effects and removes both event handlers.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
            DeactivateRageGainEffects();
            Parent.OnEnteredBattle -= OnEnteredBattle;
            Conductor.Ability1FrameCallback -= TransformToBig;
        }

        private static EffectImprint RageOnBlockedImprint() =>
            Repo.Effects.ImprintFor(EffectTypeId.RageOnBlocked);

        private static EffectImprint RageOnRiposteImprint() =>
            Repo.Effects.ImprintFor(EffectTypeId.RageOnRiposte);

        private static EffectImprint RageDropOnParryImprint() =>
            Repo.Effects.ImprintFor(EffectTypeId.RageDropOnParry);
    }
}
