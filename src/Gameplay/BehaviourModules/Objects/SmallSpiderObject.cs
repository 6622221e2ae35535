/*
 * Hittable object that, when its monster is killed, stops its idle effect and plays its destroy
 * effect. It then applies a poison-amplify effect from the environment to the player, with
 * DamageOnDeath as its value. When the destroy effect finishes, the game object is destroyed here
 * only if the DestroyOnMonsterSubKilled flag is off.
 */
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using View.Components.VisualFx;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
    public class SmallSpiderObject : HittableObject
    {
        public VisualFx DestroyFx;
        public float DamageOnDeath = 13;

        protected override void OnMonsterSubKilled(MonsterKilledArgs e)
        {
            base.OnMonsterSubKilled(e);

            IdleFx?.StopLoopingWithChildren();
            DestroyFx?.Play(AfterDestroyFx);
            PoisonHero();
        }

        void AfterDestroyFx()
        {
            // When DestroyOnMonsterSubKilled is set, this callback leaves the object in place.
            if (!DestroyOnMonsterSubKilled)
                Destroy(gameObject);
        }

        void PoisonHero()
        {
            // DamageOnDeath is passed at creation and then set again through ReplaceEffectValue.
            // The target is replaced with the player, so the effect lands on the player and not
            // near the spider's position.
            CreateEffectEntity
                .AsEffect(Repo.Effects.ImprintFor(EffectTypeId.PoisonAmplify),
                          EnvironmentProducer.Instance,
                          true,
                          transform.position,
                          DamageOnDeath)
                .ReplaceEffectValue(DamageOnDeath)
                .ReplaceTarget(Player);
        }
    }
}
