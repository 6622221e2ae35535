/*
 * Drives the dice's Animator and turns the state entries and exits reported through SetState and
 * ReportStateExit into callbacks and MainEdge toggles. Spins are triggered only from the idle
 * state. The main edge is lit on every idle entry and normally goes dark on idle exit. Once
 * StartDisappear switches to finalizing mode, the edge stays lit after idle exits and goes dark
 * only when the beforeDisappear state is left.
 */
using System;
using CodeBase.View.Components.VisualFx.MaterialFX;
using UnityEngine;
using View.Abstract;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    [RequireComponent(typeof(Animator))]
    public class DiceSolutionAnimator : MonoBehaviour, IAnimationConductor
    {
        public Animator Animator;
        
        public Action OnIdleEnter;
        public Action OnIdleExit;
        public Action OnDisappearEnter;
        public ActivateGOByProgess MainEdge;
        
        /// <summary>
        /// These are full-path hashes matched against fullPathHash of layer 0, so the state names
        /// must keep the layer prefix as written.
        /// </summary>
        private readonly int _idleStateHash = Animator.StringToHash("Base Layer.idle");
        private readonly int _disappearStateHash = Animator.StringToHash("Base Layer.disappear");
        private readonly int _beforeDisappearStateHash = Animator.StringToHash("Base Layer.beforeDisappear");
        
        private readonly int _spinLeftHash = Animator.StringToHash("SpinLeft");
        private readonly int _spinRightHash = Animator.StringToHash("SpinRight");
        private readonly int _disappearHash = Animator.StringToHash("Disappear");

        /// <summary>
        /// StartDisappear sets this and nothing clears it, so every later exit follows the
        /// finalizing rules.
        /// </summary>
        private bool _finalizing;
        
        /// <summary>
        /// The editor calls this when the component is added or reset; it fills the Animator
        /// reference.
        /// </summary>
        private void Reset()
        {
            Animator = GetComponent<Animator>();
        }

        public bool IsInIdle() => Animator.GetCurrentAnimatorStateInfo(0).fullPathHash == _idleStateHash;

        public void SpinLeft()
        {
            // A spin request made while not idle is dropped rather than queued as a trigger.
            if (IsInIdle()) 
                Animator.SetTrigger(_spinLeftHash);
        }

        public void SpinRight()
        {
            if (IsInIdle()) 
                Animator.SetTrigger(_spinRightHash);
        }

        public void StartDisappear()
        {
            // Unlike the spins, this has no idle check, so the trigger is set from any state.
            _finalizing = true;
            Animator.SetTrigger(_disappearHash);
        }
        
        public void SetState(int currentStateHash)
        {
            // The two checks are independent; a hash that matches neither state does nothing.
            if (currentStateHash == _idleStateHash)
            {
                OnIdleEnter?.Invoke();
                MainEdge.TurnOn();
            }

            if (currentStateHash == _disappearStateHash)
            {
                OnDisappearEnter?.Invoke();
            }
        }

        public void ReportStateExit(int exitedStateHash)
        {
            if (_finalizing)
            {
                ProcessIdleExitWhenFinalizing(exitedStateHash);
                return;
            }
            
            ProcessIdleExitBeforeFinalizing(exitedStateHash);
        }

        private void ProcessIdleExitBeforeFinalizing(int exitedStateHash)
        {
            if (exitedStateHash == _idleStateHash)
            {
                OnIdleExit?.Invoke();
                MainEdge.TurnOff();
            }
        }

        private void ProcessIdleExitWhenFinalizing(int exitedStateHash)
        {
            if (exitedStateHash == _idleStateHash)
            {
                OnIdleExit?.Invoke();
            }
            
            if (exitedStateHash == _beforeDisappearStateHash)
            {
                MainEdge.TurnOff();
            }
        }
    }
}
