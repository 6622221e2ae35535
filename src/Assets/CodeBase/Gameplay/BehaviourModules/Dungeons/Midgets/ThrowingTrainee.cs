/*
 * Sets up a monster's sibling ThrowProjectiles module one frame after start, making it ignore the
 * coordinator and giving it a random cooldown.
 */
using Assets.CodeBase.Common;
using Common;
using Gameplay.BehaviourModules;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Dungeons.Midgets
{
    public class ThrowingTrainee : BehaviourModule
    {
        [UsedImplicitly] public ThrowProjectiles _trowBehaviour;
        private CoroutineTimer _coroutineTimer;
        
        protected override void OnStart()
        {
            base.OnStart();

            Delay.OneFrame(Initialize);
        }

        private void Initialize()
        {
            // The parent must have a ThrowProjectiles module attached; otherwise the cast yields
            // null and the following calls throw.
            _trowBehaviour = Parent.AttachedModules.Find(x => x is ThrowProjectiles) as ThrowProjectiles;
            Parent.Arbiter.IngoreCoordinator = true;
            _trowBehaviour.RewindupCooldown();
            _trowBehaviour.Cooldown = InstantRandom.Range(1, 6);

            // Tick.After with 3 and 5 schedules another cooldown draw from the same 1 to 6 range.
            Tick.After(3, 5, () => { _trowBehaviour.Cooldown = InstantRandom.Range(1, 6); });
        }
    }
}
