/*
 * HeroApproachTrigger sets Approached when a collider on the PlayerTrigger layer enters its 2D
 * trigger and clears it on exit. HeroApproachAnimation copies that flag into the animator's
 * Approached bool every frame. With OneWay set, copying stops once the bool is true, so the
 * animator stays in its approached state.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using Mechanics;

namespace Gameplay.NPC
{
    [RequireComponent(typeof(Animator))]
    public class HeroApproachAnimation : MonoBehaviour
    {
        private static readonly int ApproachedProperty = Animator.StringToHash("Approached");
        
        public HeroApproachTrigger Trigger;
        public bool OneWay;

        private Animator _animator;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        private void Update()
        {
            if (OneWay && _animator.GetBool(ApproachedProperty))
            {
                return;
            }
            
            _animator.SetBool(ApproachedProperty, Trigger.Approached);
        }
    }

    [RequireComponent(typeof(Collider2D))]
    public class HeroApproachTrigger : MonoBehaviour
    {
        private Collider2D _trigger;

        public bool Approached { get; private set; }

        private void Awake()
        {
            _trigger = GetComponent<Collider2D>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.IsOfLayer("PlayerTrigger"))
            {
                Approached = true;
            }
        }

        /// <summary>
        /// Any PlayerTrigger collider leaving clears the flag, with no count of colliders still
        /// inside.
        /// </summary>
        private void OnTriggerExit2D(Collider2D other)
        {
            if (other.IsOfLayer("PlayerTrigger"))
            {
                Approached = false;
            }
        }
    }
}
