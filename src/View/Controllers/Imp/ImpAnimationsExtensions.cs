/*
 * Converts an ImpAnimation value to its underlying integer through a cast.
 */
using UnityEngine;

namespace View.Controllers.Imp
{
	public static class ImpAnimationsExtensions
	{
		public static int ToInt(this ImpAnimation animation) => 
			(int) animation;
	}
}
