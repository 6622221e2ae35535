/*
 * Gives the chest enemy its sixteen dialog animations by filling the inherited _dialogAnimations
 * and _dialogAnimationStates arrays. The two arrays are parallel, so index i in both names the
 * same clip: 0 is idle, 1 is jump, 2–9 are the laughs, 10–13 are the talks, 14 is jump back and 15
 * is spit. Entries in _dialogAnimations hash the short names. Entries in _dialogAnimationStates
 * hash the "Base Layer." full paths, the form Unity reports as a state's full-path hash.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class ChestConductor : EnemyConductor
    {
        /// <summary>
        /// This must equal the number of slots written by each Fill method (0–15); a smaller value
        /// makes the last assignments throw IndexOutOfRangeException.
        /// </summary>
        private const int ChestAnimationsCount = 16;

        /// <summary>
        /// Full-path hash, the form Unity uses to identify a state within the Base Layer.
        /// </summary>
        private readonly int _chestIdleStateHash = Animator.StringToHash("Base Layer.ChestIdle");
        /// <summary>
        /// Short-name hash of the same clip; it pairs with _chestIdleStateHash at index 0.
        /// </summary>
        private readonly int _chestIdleHash = Animator.StringToHash("ChestIdle");
        
        private readonly int _talk1StateHash = Animator.StringToHash("Base Layer.Talk1");
        private readonly int _talk2StateHash = Animator.StringToHash("Base Layer.Talk2");
        private readonly int _talk3StateHash = Animator.StringToHash("Base Layer.Talk3");
        private readonly int _talk4StateHash = Animator.StringToHash("Base Layer.Talk4");
        
        private readonly int _talk1Hash = Animator.StringToHash("Talk1");
        private readonly int _talk2Hash = Animator.StringToHash("Talk2");
        private readonly int _talk3Hash = Animator.StringToHash("Talk3");
        private readonly int _talk4Hash = Animator.StringToHash("Talk4");

        private readonly int _laugh1StateHash = Animator.StringToHash("Base Layer.Laugh1");
        private readonly int _laugh2StateHash = Animator.StringToHash("Base Layer.Laugh2");
        private readonly int _laugh3StateHash = Animator.StringToHash("Base Layer.Laugh3");
        private readonly int _laugh4StateHash = Animator.StringToHash("Base Layer.Laugh4");
        private readonly int _laugh5StateHash = Animator.StringToHash("Base Layer.Laugh5");
        private readonly int _laugh6StateHash = Animator.StringToHash("Base Layer.Laugh6");
        private readonly int _laugh7StateHash = Animator.StringToHash("Base Layer.Laugh7");
        private readonly int _laugh8StateHash = Animator.StringToHash("Base Layer.Laugh8");

        private readonly int _laugh1Hash = Animator.StringToHash("Laugh1");
        private readonly int _laugh2Hash = Animator.StringToHash("Laugh2");
        private readonly int _laugh3Hash = Animator.StringToHash("Laugh3");
        private readonly int _laugh4Hash = Animator.StringToHash("Laugh4");
        private readonly int _laugh5Hash = Animator.StringToHash("Laugh5");
        private readonly int _laugh6Hash = Animator.StringToHash("Laugh6");
        private readonly int _laugh7Hash = Animator.StringToHash("Laugh7");
        private readonly int _laugh8Hash = Animator.StringToHash("Laugh8");
        
        private readonly int _jumpBackStateHash = Animator.StringToHash("Base Layer.JumpBack");
        private readonly int _jumpBackHash = Animator.StringToHash("JumpBack");
        
        private readonly int _jumpStateHash = Animator.StringToHash("Base Layer.Jump");
        private readonly int _jumpHash = Animator.StringToHash("Jump");
        
        private readonly int _spitStateHash = Animator.StringToHash("Base Layer.Spit");
        private readonly int _spitHash = Animator.StringToHash("Spit");
        
        /// <summary>
        /// The arrays are allocated after base.OnAwake returns, so anything the base may have
        /// assigned to these fields is replaced by the chest's set.
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();
            _dialogAnimations = new int[ChestAnimationsCount];
            _dialogAnimationStates = new int[ChestAnimationsCount];
            
            FillDialogAnimations();
            FillDialogAnimationStates();
        }

        /// <summary>
        /// The index order here must match FillDialogAnimationStates entry for entry, or a
        /// short-name hash would pair with the wrong state.
        /// </summary>
        private void FillDialogAnimations()
        {
            _dialogAnimations[0] = _chestIdleHash;
            
            _dialogAnimations[1] = _jumpHash;
            
            _dialogAnimations[2] = _laugh1Hash;
            _dialogAnimations[3] = _laugh2Hash;
            _dialogAnimations[4] = _laugh3Hash;
            _dialogAnimations[5] = _laugh4Hash;
            _dialogAnimations[6] = _laugh5Hash;
            _dialogAnimations[7] = _laugh6Hash;
            _dialogAnimations[8] = _laugh7Hash;
            _dialogAnimations[9] = _laugh8Hash;
            
            _dialogAnimations[10] = _talk1Hash;
            _dialogAnimations[11] = _talk2Hash;
            _dialogAnimations[12] = _talk3Hash;
            _dialogAnimations[13] = _talk4Hash;

            _dialogAnimations[14] = _jumpBackHash;
            
            _dialogAnimations[15] = _spitHash;
        }

        /// <summary>
        /// These are the full-path counterparts of FillDialogAnimations, in the same index order.
        /// </summary>
        private void FillDialogAnimationStates()
        {
            _dialogAnimationStates[0] = _chestIdleStateHash;
            
            _dialogAnimationStates[1] = _jumpStateHash;
            
            _dialogAnimationStates[2] = _laugh1StateHash;
            _dialogAnimationStates[3] = _laugh2StateHash;
            _dialogAnimationStates[4] = _laugh3StateHash;
            _dialogAnimationStates[5] = _laugh4StateHash;
            _dialogAnimationStates[6] = _laugh5StateHash;
            _dialogAnimationStates[7] = _laugh6StateHash;
            _dialogAnimationStates[8] = _laugh7StateHash;
            _dialogAnimationStates[9] = _laugh8StateHash;
            
            _dialogAnimationStates[10] = _talk1StateHash;
            _dialogAnimationStates[11] = _talk2StateHash;
            _dialogAnimationStates[12] = _talk3StateHash;
            _dialogAnimationStates[13] = _talk4StateHash;

            _dialogAnimationStates[14] = _jumpBackStateHash;
            
            _dialogAnimationStates[15] = _spitStateHash;
        }
    }
}
