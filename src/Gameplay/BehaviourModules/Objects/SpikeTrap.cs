/*
 * Emits the configured effect as an area around the trap. EffectRange is multiplied by 100 for
 * both the overlap test and the area size, so an EffectRange of 1.5 gives 150. If
 * AoeSystem.Overlap returns 0, no effect entity is created.
 */
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.EffectProcessing.Infrastructure.Systems;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
    public class SpikeTrap : MonoBehaviour
    {
        public EffectTypeId EffectTypeId;
        public float EffectValue;
        public float EffectRange;

        public void EmmitEffect()
        {
            var range = EffectRange * 100f;

            if (AoeSystem.Overlap(transform.position, range) == 0)
                return;

            CreateEffectEntity
                .AsEffect(Repo.Effects.ImprintFor(EffectTypeId),
                          EnvironmentProducer.Instance,
                          true,
                          transform.position,
                          EffectValue)
                .ReplaceAoe(range);
        }
    }
}
