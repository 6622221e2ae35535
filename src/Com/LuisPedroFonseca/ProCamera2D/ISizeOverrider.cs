namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Implementers run in SOOrder. Higher orders decide the final size, while lower ones only add
	/// to it.
	/// </summary>
	public interface ISizeOverrider
	{
		/// <summary>
		/// Order to higher ISizeOverrider control the final size, while lower ones only add to that.
		/// </summary>
		int SOOrder { get; set; }

		/// <summary>
		/// Overrides the original size.
		/// </summary>
		/// <returns>The new size.</returns>
		/// <param name="deltaTime">Delta time.</param>
		/// <param name="originalSize">Original size.</param>
		float OverrideSize(float deltaTime, float originalSize);
	}
}
