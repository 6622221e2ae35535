namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Higher PMOrder values run later, so their moves win over earlier ones.
	/// </summary>
	public interface IPostMover
	{
		/// <summary>
		/// Order where the higher PostMovers are applied after, giving higher priority.
		/// </summary>
		int PMOrder { get; set; }

		/// <summary>
		/// When it's allowed to move the camera
		/// </summary>
		/// <param name="deltaTime">Delta time.</param>
		void PostMove(float deltaTime);
	}
}
