/*
 * Each frame snaps this object onto a target's x and y, rounded to two decimals, and keeps its own
 * z. It then adds an offset that is mirrored by the sign of its own scale.
 */
using Assets.CodeBase.View.Controllers;
using System;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	public class Follow : ControllerBase
	{
		public Transform ToFollow;
		public Vector3 Offset = Vector3.zero;

		public override void Update()
		{
			base.Update();

			if (!ToFollow)
				return;

			var xAre = Math.Abs(transform.position.x - ToFollow.position.x) < float.Epsilon;
			var yAre = Math.Abs(transform.position.y - ToFollow.position.y) < float.Epsilon;

			if (xAre && yAre)
				return;

			var offset = Offset;
			// E.g. an Offset of (0.5, 0, 0) with a negative lossy x scale becomes (-0.5, 0, 0).
			offset.Scale(new Vector3(Mathf.Sign(transform.lossyScale.x), Mathf.Sign(transform.lossyScale.y), 1));

			transform.position = new Vector3(
					(float) Math.Round(ToFollow.position.x, 2),
					(float) Math.Round(ToFollow.position.y, 2),
					transform.position.z)
								 + offset;
		}
	}
}
