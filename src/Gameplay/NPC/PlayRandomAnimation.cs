/*
 * Plays random idle variations. While the base layer is in the Idle state, a timer counts up to a
 * random duration between ActTimerMin and ActTimerMax and then fires one of the first ActCount Act
 * triggers. IdleStateBehaviour calls OnIdleEnter each time Idle is entered, which restarts the
 * timer, and OnEnable restarts it too.
 */
using UnityEngine;

namespace Gameplay.NPC
{
    [RequireComponent(typeof(Animator))]
    public class PlayRandomAnimation : MonoBehaviour
    {
        private static int[] ActHashes = new[]
        {
            Animator.StringToHash("Act1"),
            Animator.StringToHash("Act2"),
            Animator.StringToHash("Act3"),
            Animator.StringToHash("Act4"),
            Animator.StringToHash("Act5")
        };

        private static int IdleStateHash = Animator.StringToHash("Idle");

        public float ActTimerMin = 1;
        public float ActTimerMax = 5;
        /// <summary>
        /// The cap of 5 matches the five Act hashes. The integer Random.Range excludes its upper
        /// bound, so an ActCount of 3 picks from Act1 to Act3.
        /// </summary>
        [Range(1,5)]
        public int ActCount;

        private float _stateTimePassed;
        private Animator _animator;
        private float _currentTimerDuration;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            RestartTimer();
        }

        private void Update()
        {
            if (!CurrentState(IdleStateHash))
            {
                return;
            }
            
            UpdateTimer();
        }

        private void UpdateTimer()
        {
            _stateTimePassed += Time.deltaTime;

            // Nothing resets the timer here, so the trigger is set again each frame until the
            // animator leaves Idle and re-entering Idle calls OnIdleEnter.
            if (_stateTimePassed < _currentTimerDuration)
            {
                return;
            }

            var hashIndex = Random.Range(0, ActCount);
            var actHash = ActHashes[hashIndex];

            _animator.SetTrigger(actHash);
        }

        private void RestartTimer()
        {
            _stateTimePassed = 0;
            _currentTimerDuration = Random.Range(ActTimerMin, ActTimerMax);
        }
        
        private bool CurrentState(int hash)
        {
            return _animator.GetCurrentAnimatorStateInfo(0).shortNameHash == hash;
        }

        public void OnIdleEnter()
        {
            RestartTimer();
        }
    }
}
