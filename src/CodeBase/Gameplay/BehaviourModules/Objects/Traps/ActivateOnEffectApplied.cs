/*
 * Marks a trap piece activated the first time its monster carries any of the hittable object's
 * whitelisted effects. On activation it tints the enemy sprite, passes the colour to an attached
 * HiddenObject, and resolves ActivatedPromise. Reset clears the flag and creates a fresh promise.
 * OnAwake calls Reset so the promise exists before other components read it.
 */
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.BehaviourModules.Objects.Traps;
using Gameplay.EffectProcessing.Common;
using RSG;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Traps
{
    public class ActivateOnEffectApplied : EnemyDependant
    {
        public Color ActivatedColor = new Color(1, 1, 1, 1);
        public HittableObject HittableObject;
        private bool _activated;
        private EffectTypeId[] _effects;
        private HiddenObject _hiddenObject;
        public Promise ActivatedPromise;

        protected override void OnAwake()
        {
            base.OnAwake();
            _effects = HittableObject.WhitelistedEffects.ToArray();
            _hiddenObject = HittableObject.gameObject.GetComponent<HiddenObject>();
            Reset();
        }

        public void Reset()
        {
            _activated = false;
            ActivatedPromise = new Promise();
        }

        public override void Update()
        {
            base.Update();
            if (Monster != null && !_activated && Monster.HasAnyOfStatuses(_effects))
            {
                HittableObject.Graphics.SrEnemy.color = ActivatedColor;
                ActivatedPromise.Resolve();
                if (_hiddenObject != null) _hiddenObject.ActiveColor = ActivatedColor;
                // Set last so the block runs only once per promise. Without it, Resolve would be
                // called again on the next frame.
                _activated = true;
            }
        }
    }
}
