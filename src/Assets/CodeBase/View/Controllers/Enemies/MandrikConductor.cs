/*
 * Builds two parallel nine-slot lookup tables for an enemy conductor and pairs them by index.
 * _dialogAnimations gets hashes of short names such as "Idle1". _dialogAnimationStates gets hashes
 * of full "Base Layer." state paths. OnAwake runs the base setup first, then sizes both inherited
 * arrays and fills them.
 */
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class MandrikConductor : EnemyConductor
    {
        /// <summary>
        /// Full-path hashes ("Base Layer.X") are the form Unity reports as a state's fullPathHash,
        /// so these are the values to compare against the animator's current state.
        /// </summary>
        private readonly int _idle1StateHash = Animator.StringToHash("Base Layer.Idle");
        private readonly int _idle2StateHash = Animator.StringToHash("Base Layer.Idle2");
        private readonly int _idle3StateHash = Animator.StringToHash("Base Layer.Idle3");
        /// <summary>
        /// Short-name hashes, kept apart from the state hashes; each is stored in _dialogAnimations
        /// at the same index as its matching state hash.
        /// </summary>
        private readonly int _idle1Hash = Animator.StringToHash("Idle1");
        private readonly int _idle2Hash = Animator.StringToHash("Idle2");
        private readonly int _idle3Hash = Animator.StringToHash("Idle3");
        
        private readonly int _goAwayStateHash = Animator.StringToHash("Base Layer.GoAway");
        private readonly int _goAwayDisappointedStateHash = Animator.StringToHash("Base Layer.GoAwayDisappointed");
        private readonly int _goAwayHash = Animator.StringToHash("GoAway");
        private readonly int _goAwayDisappointedHash = Animator.StringToHash("GoAwayDisappointed");
        
        private readonly int _kidnappedHash =  Animator.StringToHash("Kidnapped");
        private readonly int _handsUpStateHash = Animator.StringToHash("Base Layer.HandsUp");
        private readonly int _handsUpIdleStateHash = Animator.StringToHash("Base Layer.HandsUpIdle");
        private readonly int _handsDownStateHash = Animator.StringToHash("Base Layer.HandsDown");
        private readonly int _kidnappedStateHash = Animator.StringToHash("Base Layer.Kidnapped");
        private readonly int _handsUpHash = Animator.StringToHash("HandsUp");
        private readonly int _handsDownHash = Animator.StringToHash("HandsDown");

        /// <summary>
        /// Size of both tables, so slots run 0 to 8; any index written in the fill methods must
        /// stay below this or the write throws IndexOutOfRangeException.
        /// </summary>
        private const int MandrikAnimationsCount = 9;

        protected override void OnAwake()
        {
            base.OnAwake();

            // Both arrays are created here, and the fill methods index into them, so the fills
            // must come after these two lines.
            _dialogAnimations = new int[MandrikAnimationsCount];
            _dialogAnimationStates = new int[MandrikAnimationsCount];

            FillDialogAnimations();
            FillDialogAnimationStates();
        }

        /// <summary>
        /// Slot order differs from line order: GoAwayDisappointed goes to 8 and HandsUp to 4. Slot
        /// 5 is not written here and keeps the int default of zero, while the state table fills it
        /// with HandsUpIdle.
        /// </summary>
        private void FillDialogAnimations()
        {
            _dialogAnimations[0] = _idle1Hash;
            _dialogAnimations[1] = _idle2Hash;
            _dialogAnimations[2] = _idle3Hash;
            _dialogAnimations[3] = _goAwayHash;
            _dialogAnimations[8] = _goAwayDisappointedHash;
            _dialogAnimations[4] = _handsUpHash;
            _dialogAnimations[6] = _handsDownHash;
            _dialogAnimations[7] = _kidnappedHash;
        }

        /// <summary>
        /// Indices match FillDialogAnimations; for example, slot 4 is HandsUp in both tables and
        /// slot 8 is GoAwayDisappointed.
        /// </summary>
        private void FillDialogAnimationStates()
        {
            _dialogAnimationStates[0] = _idle1StateHash;
            _dialogAnimationStates[1] = _idle2StateHash;
            _dialogAnimationStates[2] = _idle3StateHash;
            _dialogAnimationStates[3] = _goAwayStateHash;
            _dialogAnimationStates[8] = _goAwayDisappointedStateHash;
            _dialogAnimationStates[4] = _handsUpStateHash;
            _dialogAnimationStates[5] = _handsUpIdleStateHash;
            _dialogAnimationStates[6] = _handsDownStateHash;
            _dialogAnimationStates[7] = _kidnappedStateHash;
        }
    }
}
