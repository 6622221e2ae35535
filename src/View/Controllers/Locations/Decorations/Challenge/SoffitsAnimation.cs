namespace View.Controllers.Locations.Decorations.Challenge
{
	/// <summary>
	/// Soffit dialog triggers by slot: the dialog index of SoffitsAnimations less one. Each slot is
	/// paired with the state of the same value in SoffitsAnimationState.
	/// </summary>
	public enum SoffitsAnimation
	{
		TurnAllOn,
		Turn1On,
		Turn2On,
		Turn3On,
		Turn4On,
		GoUp
	}
}
