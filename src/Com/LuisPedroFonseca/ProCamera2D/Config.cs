namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Defines how the <seealso cref="ProCamera2D"/> will behave.
	/// </summary>
	public enum UpdateType
	{
		/// <summary>
		/// Updates when all the scene GameObjects have been updated.
		/// </summary>
		LateUpdate,

		/// <summary>
		/// Updates at a fixed time. Useful for Rigidbodies or objects with joins.
		/// </summary>
		FixedUpdate,

		/// <summary>
		/// The <seealso cref="ProCamera2D"/> will be updated manually. Set this option if you have another script that controls when the execution order is determined.
		/// </summary>
		ManualUpdate
	}

	/// <summary>
	/// Defines which axis Pro Camera 2D applies the movement
	/// </summary>
	public enum MovementAxis
	{
		/// <summary>
		/// Applies the movement to the X and Y axis
		/// </summary>
		XY,

		/// <summary>
		/// Applies the movement to the X and Z axis
		/// </summary>
		XZ,

		/// <summary>
		/// Applies the movement to the Y and Z axis
		/// </summary>
		YZ
	}

	/// <summary>
	/// Defines which axis will be the camera will cover
	/// </summary>
	public enum ContentFitterMode
	{
		/// <summary>
		/// Ensures the camera covers the AspectRatio ratio
		/// </summary>
		AspectRatio,

		/// <summary>
		/// Ensures the camera covers the FixedWidth width
		/// </summary>
		FixedWidth,

		/// <summary>
		/// Ensures the camera covers the FixedHeight height
		/// </summary>
		FixedHeight
	}

	/// <summary>
	/// Defines the ease type
	/// </summary>
	public enum EaseType
	{
		/// <summary>
		/// Starts slow, speeds up and slows down again
		/// </summary>
		EaseInOut,
		/// <summary>
		/// Starts fast and slows down
		/// </summary>
		EaseOut, 
		/// <summary>
		/// Starts slow and speeds up
		/// </summary>
		EaseIn, 
		/// <summary>
		/// Moves at constant speed
		/// </summary>
		Linear
	}

	/// <summary>
	/// Defines the type of the camera fitter automatic scaling
	/// </summary>
	public enum AutoScaleMode
	{
		/// <summary>
		/// No automatic scaling
		/// </summary>
		None,
		/// <summary>
		/// Scales down to an integer
		/// </summary>
		Floor,
		/// <summary>
		/// Scales up to an integer
		/// </summary>
		Ceil,
		/// <summary>
		/// Apply round operator
		/// </summary>
		Round
	}

	/// <summary>
	/// Defines which axes are followed
	/// </summary>
	public enum FollowMode
	{
		/// <summary>
		/// Follows on both axes
		/// </summary>
		BothAxis,
		/// <summary>
		/// Follows on the horizontal axis only
		/// </summary>
		HorizontalAxis,
		/// <summary>
		/// Follows on the vertical axis only
		/// </summary>
		VerticalAxis
	}
}
