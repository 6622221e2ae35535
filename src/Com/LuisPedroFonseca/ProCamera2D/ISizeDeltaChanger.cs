namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Implementers run in SDCOrder. Higher orders decide the size delta, while lower ones only add
	/// to it.
	/// </summary>
	public interface ISizeDeltaChanger
	{
		/// <summary>
		/// Order to higher ProCamera2DSizeDeltaChangers control the delta, while lower ones only add to that.
		/// </summary>
		int SDCOrder { get; set; }

		/// <summary>
		/// Adjusts the original delta size.
		/// </summary>
		/// <returns>The adjusted delta.</returns>
		/// <param name="deltaTime">Delta time.</param>
		/// <param name="originalDelta">Original delta.</param>
		float AdjustSize(float deltaTime, float originalDelta);
	}
}
