namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Higher PrMOrder values run later, so their moves win over earlier ones.
	/// </summary>
	public interface IPreMover
	{
		/// <summary>
		/// Order where the higher PreMovers are applied after, giving higher priority.
		/// </summary>
		int PrMOrder { get; set; }

		/// <summary>
		/// When it's allowed to move the camera
		/// </summary>
		/// <param name="deltaTime">Delta time.</param>
		void PreMove(float deltaTime);
	}
}
