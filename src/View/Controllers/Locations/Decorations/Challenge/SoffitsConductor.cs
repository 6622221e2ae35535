/*
 * Supplies an EnemyConductor with the soffit decoration's animator hashes: six trigger hashes and
 * eight full-path state hashes on the base layer. OnAwake lets the base set up first, then
 * allocates the inherited dialog animation and state arrays and fills them. Each slot is indexed
 * by a SoffitsAnimation or SoffitsAnimationState value.
 */
using Assets.CodeBase.View.Controllers.Enemies;

namespace View.Controllers.Locations.Decorations.Challenge
{
	public class SoffitsConductor : EnemyConductor
	{
		/// <summary>
		/// Array sizes must exceed the largest SoffitsAnimation and SoffitsAnimationState integer
		/// values; a larger enum value would throw IndexOutOfRangeException when filling.
		/// </summary>
		private const int SoffitsAnimationsCount = 6;
		private const int SoffitsStatesCount = 8;
		
		/// <summary>
		/// State hashes use full paths with the layer prefix, while the trigger hashes below use
		/// bare parameter names.
		/// </summary>
		private readonly int _idleOffStateHash = UnityEngine.Animator.StringToHash("Base Layer.IdleOff");
        private readonly int _soffitsOnStateHash = UnityEngine.Animator.StringToHash("Base Layer.SoffitsOn");
        private readonly int _soffit1OnStateHash = UnityEngine.Animator.StringToHash("Base Layer.Soffit1On");
        private readonly int _soffit2OnStateHash = UnityEngine.Animator.StringToHash("Base Layer.Soffit2On");
        private readonly int _soffit3OnStateHash = UnityEngine.Animator.StringToHash("Base Layer.Soffit3On");
        private readonly int _soffit4OnStateHash = UnityEngine.Animator.StringToHash("Base Layer.Soffit4On");
        private readonly int _idleOnStateHash = UnityEngine.Animator.StringToHash("Base Layer.IdleOn");
        private readonly int _goUpStateHash = UnityEngine.Animator.StringToHash("Base Layer.GoUp");

        private readonly int _turnAllOnHash = UnityEngine.Animator.StringToHash("TurnAllOn");
        private readonly int _turn1OnHash = UnityEngine.Animator.StringToHash("Turn1On");
        private readonly int _turn2OnHash = UnityEngine.Animator.StringToHash("Turn2On");
        private readonly int _turn3OnHash = UnityEngine.Animator.StringToHash("Turn3On");
        private readonly int _turn4OnHash = UnityEngine.Animator.StringToHash("Turn4On");
        private readonly int _goUpHash = UnityEngine.Animator.StringToHash("GoUp");
        
        
        protected override void OnAwake()
		{
			base.OnAwake();
			// Allocated after base.OnAwake, so any arrays the base may have assigned there are
			// replaced by these.
			_dialogAnimations = new int[SoffitsAnimationsCount];
			_dialogAnimationStates = new int[SoffitsStatesCount];
			FillDialogAnimations();
			FillDialogAnimationStates();
		}

		/// <summary>
		/// Empty override that skips base.OnStart, so the base class's start-time behaviour does
		/// not run for soffits.
		/// </summary>
		protected override void OnStart()
		{
		}

		private void FillDialogAnimations()
		{
			// Slots are keyed by the enum cast, not by the order of these lines.
			_dialogAnimations[(int)SoffitsAnimation.TurnAllOn] = _turnAllOnHash;
			_dialogAnimations[(int)SoffitsAnimation.Turn1On] = _turn1OnHash;
			_dialogAnimations[(int)SoffitsAnimation.Turn2On] = _turn2OnHash;
			_dialogAnimations[(int)SoffitsAnimation.Turn3On] = _turn3OnHash;
			_dialogAnimations[(int)SoffitsAnimation.Turn4On] = _turn4OnHash;
			_dialogAnimations[(int)SoffitsAnimation.GoUp] = _goUpHash;
		}

		private void FillDialogAnimationStates()
		{
			_dialogAnimationStates[(int)SoffitsAnimationState.IdleOff] = _idleOffStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.SoffitsOn] = _soffitsOnStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.Soffit1On] = _soffit1OnStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.Soffit2On] = _soffit2OnStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.Soffit3On] = _soffit3OnStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.Soffit4On] = _soffit4OnStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.IdleOn] = _idleOnStateHash;
			_dialogAnimationStates[(int)SoffitsAnimationState.GoUp] = _goUpStateHash;
		}
	}
}
