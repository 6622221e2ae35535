namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Implementers run in PDCOrder. Higher orders decide the delta, while lower ones only add to
	/// it.
	/// </summary>
	public interface IPositionDeltaChanger
	{
		/// <summary>
		/// Order to higher IPositionDeltaChangers control the delta, while lower ones only add to that.
		/// </summary>
		int PDCOrder { get; set; }

		/// <summary>
		/// Adjusts the original delta.
		/// </summary>
		/// <returns>The adjusted delta.</returns>
		/// <param name="deltaTime">Delta time.</param>
		/// <param name="originalDelta">Original delta.</param>
		UnityEngine.Vector3 AdjustDelta(float deltaTime, UnityEngine.Vector3 originalDelta);
	}
}
