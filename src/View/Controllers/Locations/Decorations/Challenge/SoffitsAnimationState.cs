namespace View.Controllers.Locations.Decorations.Challenge
{
	/// <summary>
	/// Soffit animator states by slot. The first six are the states the SoffitsAnimation triggers of
	/// the same value lead to; the idle states follow.
	/// </summary>
	public enum SoffitsAnimationState
	{
		SoffitsOn,
		Soffit1On,
		Soffit2On,
		Soffit3On,
		Soffit4On,
		GoUp,
		IdleOff,
		IdleOn
	}
}
