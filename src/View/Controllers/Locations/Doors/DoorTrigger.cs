/*
 * Calls Traverse on a Door when a PlayerTrigger-layer collider enters this 2D trigger, looks for
 * the Door in parents if none is assigned, and outlines the collider in editor gizmos.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;

namespace View.Controllers.Locations.Doors
{
	public class DoorTrigger : ControllerBase
	{
		public Door Door;
		public Collider2D Collider2D;

		protected override void OnAwake()
		{
			base.OnAwake();

			if (Door == null)
				Door = GetComponentInParent<Door>();
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.IsOfLayer("PlayerTrigger"))
				Door.Traverse();
		}

		private void OnDrawGizmos()
		{
			if(Collider2D == null)
				return;
			
			Gizmos.color = Color.cyan;
			// Centred on position plus offset, sized from world-space bounds.
			Gizmos.DrawWireCube((Vector2)transform.position + Collider2D.offset, Collider2D.bounds.size);
			Gizmos.color = Color.white;
		}
	}
}
