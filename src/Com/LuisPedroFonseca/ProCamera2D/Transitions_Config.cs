using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// The transition direction effect orientation
	/// </summary>
	public enum TransitionFXDirection
	{	
		/// <summary>
		/// Horizontal is the default value of this enum.
		/// </summary>
		Horizontal,
		Vertical
	}
	
	/// <summary>
	/// The transition side effect orientation
	/// </summary>
	public enum TransitionFXSide
	{
		Left,
		Right,
		Up,
		Down
	}
	/// <summary>
	/// The transition effect shader
	/// </summary>
	public enum TransitionsFXShaders
	{
		/// <summary>
		/// Fade is the default value of this enum, so an unset shader means a fade.
		/// </summary>
		Fade,
		Circle,
		Shutters,
		Wipe,
		Blinds,
		Texture
	}
}
