/*
 * Spawns damaging blast waves at the swirl's position, then dismisses the swirl. CreateBlasts
 * starts a coroutine that waits startDelay and creates count waves spaced delayBetween apart.
 * After the last wave it enables the animated self-destruct component.
 */
using System.Collections;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.FireSwirl
{
    public class FireSwirl : ControllerBase
    {
        public GameObject WavePrefab;
        public SelfDestructAnimated DestructAnimated;

        public void CreateBlastWave(float blastDamage)
        {
            Injected.Instantiate(WavePrefab, transform.position, Quaternion.identity).With(x =>
            {
                x.GetComponentInChildren<ApplyEffectOnEvent>().With(e =>
                {
                    // This overwrites the first effect's value in the wave's ApplyEffectOnEvent
                    // with blastDamage, so that list needs at least one entry.
                    e.Effects[0].Effect.Value = blastDamage;
                });
            });
        }

        public void CreateBlasts(int count, float startDelay, float delayBetween, float blastDamage)
        {
            StartCoroutine(BlastsCoroutine(count, startDelay, delayBetween, blastDamage));
        }

        private IEnumerator BlastsCoroutine(int count, float startDelay, float delayBetween, float blastDamage)
        {
            yield return new WaitForSeconds(startDelay);

            // With count 3, startDelay 1 and delayBetween 0.5, waves appear at 1, 1.5 and 2
            // seconds and destruction starts at 2.5. With a count of 0, destruction starts right
            // after startDelay.
            for (var i = 0; i < count; i++)
            {
                CreateBlastWave(blastDamage);
                yield return new WaitForSeconds(delayBetween);
            }
            
            Destroy();
        }

        public void Destroy() => 
            DestructAnimated.enabled = true;
    }
}
