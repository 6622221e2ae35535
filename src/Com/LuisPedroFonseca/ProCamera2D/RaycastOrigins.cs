/*
 * Holds four corner points, each a Vector3, used as raycast origins.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public struct RaycastOrigins
	{
		public Vector3 TopRight, TopLeft, BottomRight, BottomLeft;
	}
}
