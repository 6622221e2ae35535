/*
 * Aims a ChanneledAttack at the player, with its end point at the hero's nailed-fx anchor, each
 * time the module is enabled, and cancels it when the module is disabled. The channel starts
 * through OneFrameWithCoroutine unless StartManually is set. In that case something else must call
 * StartChannel.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Controllers.Hero;
using Common;
using Gameplay.Channeled;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Common
{
    public class AutoChannelAttack : EnemyDependant
    {
        public ChanneledAttack Channeled;
        public bool StartManually;

        private HeroController _hero;


        [Inject]
        private void Construct(HeroController hero)
        {
            _hero = hero;
        }

        public void StartChannel()
        {
            Channeled.PewPew();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // The target and end point are set again on every enable, before the channel can
            // start.
            Channeled.TargetAffectable = Player;
            Channeled.EndPoint = _hero.NailedFxParent();

            if (!StartManually)
                this.OneFrameWithCoroutine(StartChannel);
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            Channeled.Cancel();
        }
    }
}
