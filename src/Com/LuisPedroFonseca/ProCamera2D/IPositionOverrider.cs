using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Implementers run in POOrder. Higher orders decide the final position, while lower ones only
	/// add offsets on top of it.
	/// </summary>
	public interface IPositionOverrider
	{
		/// <summary>
		/// Order to higher ProCamera2DPositionOverriders control the final position, while lower ones only add to that.
		/// </summary>
		int POOrder { get; set; }

		/// <summary>
		/// Overrides the original position.
		/// </summary>
		/// <returns>The new position.</returns>
		/// <param name="deltaTime">Delta time.</param>
		/// <param name="originalPosition">Original position.</param>
		Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
	}
}
