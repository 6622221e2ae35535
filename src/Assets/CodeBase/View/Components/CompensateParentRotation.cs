/*
 * Each frame sets this object's world Euler angles to the ones it had at Awake plus the parent's
 * current ones; a missing parent throws at Awake.
 */
using System;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components
{
	public class CompensateParentRotation : ControllerBase
	{
		private Transform _parent;
		private Vector3 _initialAngles;

		protected override void OnAwake()
		{
			base.OnAwake();
			_parent = transform.parent;
			_initialAngles = transform.eulerAngles;

			if (_parent == null)
				throw new ArgumentNullException("CompensateParentRotation used with no _parent.");
		}

		public override void Update()
		{
			// E.g. a starting z of 10 with the parent at z 45 gives a world z of 55.
			transform.eulerAngles = _initialAngles + _parent.eulerAngles;
		}
	}
}
