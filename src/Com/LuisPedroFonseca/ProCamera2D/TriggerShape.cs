/*
 * Trigger shape enum; CIRCLE is zero, the default, RECTANGLE is one.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerShape
	{
		CIRCLE, RECTANGLE
	}
}
